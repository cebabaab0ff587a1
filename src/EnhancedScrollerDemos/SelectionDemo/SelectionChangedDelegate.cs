/*
 * Declares two callback types: one taking a bool, one taking a cell view.
 */
using UnityEngine;
using EnhancedUI.EnhancedScroller;

namespace EnhancedScrollerDemos.SelectionDemo
{
	public delegate void SelectedChangedDelegate (bool val);
	public delegate void SelectedDelegate (EnhancedScrollerCellView cellView);
}
