// Stand-in for the rewarded-video ad network SDK: an ad is ready unless a test says otherwise, and plays one at a time. A shown
// ad plays for PlayTime unscaled seconds on the frame loop, then reports it was watched to the end; an ad that isn't ready, or
// is asked for while another plays, doesn't play and reports not finished.
using System;
using DG.Tweening;

public static class RewardedAdNetwork
{
    public const float PlayTime = 1f;
    public static bool IsReady = true;
    static bool playing;

    static RewardedAdNetwork() { UnityEngine.EngineHost.Resetting += () => { IsReady = true; playing = false; }; }

    public static void Show(Action<bool> finished)
    {
        if (!IsReady || playing) { finished(false); return; }
        playing = true;
        DOVirtual.DelayedCall(PlayTime, () => { playing = false; finished(true); });
    }
}
