// Stand-in for EnhancedScroller (echo17's looping list asset): a scroller that makes one cell view per data index and tweens its scroll position.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace EnhancedUI.EnhancedScroller
{
    public abstract class EnhancedScrollerCellView : MonoBehaviour
    {
        public int dataIndex;
        public EnhancedScroller parentEnhancedScroller;

        public abstract void RefreshCellView();
    }

    public class EnhancedScroller : MonoBehaviour
    {
        public enum TweenType { immediate, linear }

        // The cell slot, counted from the scroller's start edge, that is the centre: after JumpToDataIndex(i) the cell of data index
        // i + centerNumber (wrapping) sits in the centre, so a cell jumps to dataIndex - centerNumber to come to the centre.
        public int centerNumber;
        // Data index at the start edge (fractional while a jump tweens).
        public float scrollPosition;
        // Handed over by the owner: how many cells, and the cell view for a data index (made from its cell prefab).
        public System.Func<int> getNumberOfCells;
        public System.Func<int, EnhancedScrollerCellView> getCellView;
        readonly List<EnhancedScrollerCellView> cells = new List<EnhancedScrollerCellView>();

        public int NumberOfCells { get { return cells.Count; } }

        // Makes the cell views again: one per data index, under this object, each told its index and scroller, then refreshed.
        public void ReloadData()
        {
            foreach (EnhancedScrollerCellView c in cells) Destroy(c.gameObject);
            cells.Clear();
            int n = getNumberOfCells();
            for (int i = 0; i < n; i++)
            {
                EnhancedScrollerCellView c = getCellView(i);
                c.transform.SetParent(transform, false);
                c.dataIndex = i;
                c.parentEnhancedScroller = this;
                c.RefreshCellView();
                cells.Add(c);
            }
        }

        public void JumpToDataIndex(int dataIndex, float scrollerOffset, float cellOffset, bool useSpacing, TweenType tweenType, float tweenTime, System.Action jumpComplete)
        {
            StartCoroutine(Jump(dataIndex, tweenType == TweenType.immediate ? 0 : tweenTime, jumpComplete));
        }

        IEnumerator Jump(float target, float tweenTime, System.Action jumpComplete)
        {
            float from = scrollPosition;
            for (float t = 0; t < tweenTime; t += Time.unscaledDeltaTime)
            {
                scrollPosition = from + (target - from) * t / tweenTime;
                yield return null;
            }
            scrollPosition = target;
            if (jumpComplete != null) jumpComplete();
        }
    }
}
