using UnityEngine.UI;

/// <summary>
/// Sits beside a RewardResponses: a finished ad doubles the reward shown there; RewardResponses
/// hides the button once the total has counted up.
/// </summary>
public class WatchAdGetReward : SDKComponent
{
    public Button watchAdButton;

    void Start()
    {
        watchAdButton.onClick.AddListener(OnClickWatchAd);
    }

    void OnClickWatchAd()
    {
        SDKManager.Instance().WatchRewardAd(this);
    }

    public override void OnRewardAdCompleted()
    {
        GetComponent<RewardResponses>().CoinRewardWithAnim(1);
    }
}
