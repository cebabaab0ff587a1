using UnityEngine;
using EnhancedUI.EnhancedScroller;

namespace EnhancedScrollerDemos.CellEvents
{
	/// <summary>
	/// Script: CellButtonClickedDelegate
	/// Purpose: This script defines a delegate to be used for updating our
	/// cell data when the cell view raises an event. The object the delegate
	/// is assigned to will get the click event and handle it in its own way.
	/// It could be the scroll controller, or the cell itself, or another subscriber.
	/// Do note that since delegates contain several pointers internally, you may
	/// need to de-reference the delegate so the potential memory leak is eliminated.
	/// </summary>
	public delegate void CellButtonIntegerClickedDelegate (int value);
	/// <summary>
	/// This is a separate delegate type, so handlers receive the string directly instead of casting
	/// from a shared type.
	/// </summary>
	public delegate void CellButtonTextClickedDelegate (string value);
}
