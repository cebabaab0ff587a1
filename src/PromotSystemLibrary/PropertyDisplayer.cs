using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace PromotSystemLibrary
{
    /// <summary>
    /// One segment of a bar of segments (the oil gauge): Fill lights the segments in list order.
    /// </summary>
    public class PropertyDisplayer : MonoBehaviour
    {
        public Image fill;

        /// <summary>percent 0..100 over the whole list; a segment partly covered is partly filled.</summary>
        public static void Fill(List<PropertyDisplayer> displayers, float percent)
        {
            for (int i = 0; i < displayers.Count; i++)
            {
                displayers[i].fill.fillAmount = Mathf.Clamp01(percent / 100f * displayers.Count - i);
            }
        }
    }
}
