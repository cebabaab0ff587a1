/*
 * Shows the sum of stars earned across levels in a UI text once, when the component starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class FreeLevelInfo : MonoBehaviour
{
    public Text freeInfo;
    void Start()
    {
        freeInfo.text = ModeInfo.GetSington().NowStarNumber().ToString();
    }
}
