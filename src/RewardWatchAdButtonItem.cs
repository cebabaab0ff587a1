using System;
using UnityEngine.UI;

/// <summary>
/// A watch-an-ad button: its owner decides what a click does (usually SDKManager.WatchRewardAd(this))
/// and what the finished ad grants.
/// </summary>
public class RewardWatchAdButtonItem : SDKComponent
{
    public Action finishWatchAdAction;
    public Action<RewardWatchAdButtonItem> availableActionButton;

    void Start()
    {
        GetComponent<Button>().onClick.AddListener(OnClick);
    }

    public void OnClick()
    {
        if (availableActionButton != null) availableActionButton(this);
    }

    public override void OnRewardAdCompleted()
    {
        if (finishWatchAdAction != null) finishWatchAdAction();
    }
}
