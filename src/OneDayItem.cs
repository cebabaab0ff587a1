using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One day of the daily bonus: its coins, its marks (claimed, today, normal reward open, ad bonus
/// open) and the claim effect. Watching the ad pays the day's coins once more (the bonus).
/// </summary>
public class OneDayItem : MonoBehaviour
{
    public int coin = 100;

    public GameObject hasGetMark;
    public GameObject todayMark;
    public GameObject nomalRewardMark;
    public GameObject watchAdsMark;

    public Text rewardText;
    public GetRewardAnim rewardAnim;

    public void SetToHasGet()
    {
        hasGetMark.SetActive(true);
    }

    public void SetTodayChoosed()
    {
        todayMark.SetActive(true);
    }

    /// <summary>canGet: today's normal reward can still be claimed.</summary>
    public void SetGetNomalReward(bool canGet)
    {
        nomalRewardMark.SetActive(canGet);
    }

    public void SetWatchAds()
    {
        watchAdsMark.SetActive(true);
    }

    public void GetNomalReward(Action callback)
    {
        GetRewardAnim.PlayRewardAnim(coin, rewardText, rewardAnim, callback);
    }

    public void GetADsReward(Action callback)
    {
        GetRewardAnim.PlayRewardAnim(coin, rewardText, rewardAnim, callback);
    }

    public void InvokeRewardEvent(bool normal, bool ads)
    {
        if (normal) Main.EarnMoney(coin, true);
        if (ads) Main.EarnMoney(coin, true);
    }
}
