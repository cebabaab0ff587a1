using UnityEngine;

/// <summary>
/// Starts a game mode: free mode, level mode, or with both off the career mode the guide runs in.
/// </summary>
public class ModeSelectBaseButton : MonoBehaviour
{
    public bool freeMode;
    public bool levelMode;

    public void PlayMode()
    {
        ModeInfo.GetSington().IsInFreeMode = freeMode;
        ModeInfo.GetSington().IsInLevelMode = levelMode;
        if (freeMode)
        {
            ModeInfo.GetSington().HaveEnteredFreeMode = true;
        }
        Loading.LoadScene("ingame");
    }
}
