using UnityEngine;

namespace EnhancedUI.EnhancedScroller
{
    /// <summary>
    /// An event that is called upon when the scroll position changes. This
    /// returns the ScrollRect, the Vector2 of the position, and the scroll
    /// position as a percent from [0,1].
    /// </summary>
    public delegate void ScrollerScrolledDelegate(EnhancedScroller scroller, Vector2 val, float scrollPosition);

    /// <summary>
    /// A delegate used for the events responding to the scroll changes of the EnhancedScroller.
    /// The first parameter is a reference to the EnhancedScroller. The second parameter
    /// is a boolean that is true when the EnhancedScroller is scrolling, or false when it is
    /// not scrolling.
    /// </summary>
    public delegate void ScrollerScrollingChangedDelegate(EnhancedScroller scroller, bool scrolling);

    /// <summary>
    /// A delegate used for the events responding to the tween changes of the EnhancedScroller.
    /// The first parameter is a reference to the EnhancedScroller. The second parameter
    /// is a boolean that is true when the EnhancedScroller is tweening, or false when it is
    /// not tweening.
    /// </summary>
    public delegate void ScrollerTweeningChangedDelegate(EnhancedScroller scroller, bool tweening);

    /// <summary>
    /// A delegate for the Scroller's cell selection event
    /// </summary>
    /// <remarks>
    /// This event will get fired when a cell is snapped to even if the cell is still tweening. It will
    /// also fire every time the cell gets brought into view.
    /// </remarks>
    public delegate void ScrollerSnappedDelegate(EnhancedScroller scroller, int cellIndex, int dataIndex);
}
