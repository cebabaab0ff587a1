// Stand-in for the rewarded-video ad network SDK: an ad is always ready (the host/test may say otherwise) and a shown ad
// plays for PlayTime unscaled seconds on the frame loop, then reports it was watched to the end.
using System;
using DG.Tweening;

public static class RewardedAdNetwork
{
    public const float PlayTime = 1f;
    public static bool IsReady = true;

    static RewardedAdNetwork() { UnityEngine.EngineHost.Resetting += () => IsReady = true; }

    public static void Show(Action<bool> finished)
    {
        DOVirtual.DelayedCall(PlayTime, () => finished(true));
    }
}
