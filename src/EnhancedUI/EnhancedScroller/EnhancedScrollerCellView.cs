using UnityEngine;
using UnityEngine.UI;

namespace EnhancedUI.EnhancedScroller
{
    /// <remarks>
    /// The cell view has had its "active" state changed which means
    /// the cell will either be pooled and no longer visible, or will
    /// be coming out of the pool and will be visible. Any cell related
    /// events should be handled here.
    /// </remarks>
    public delegate void CellViewVisibilityChangedDelegate(EnhancedScrollerCellView cellView);

    /// <remarks>
    /// The cell view is about to be recycled and can no longer be seen. Any
    /// cell related events should be handled here.
    /// </remarks>
    public delegate void CellViewWillRecycleDelegate(EnhancedScrollerCellView cellView);
}
