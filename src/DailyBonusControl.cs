/*
 * Runs a daily login reward streak kept in PlayerPrefs. On Start it checks whether a new day has
 * begun and moves the stored day index, wires the ad and claim buttons, and then redraws the day
 * items. Each day offers a normal reward and then an extra reward after a rewarded ad. Two flags
 * record which of these has been claimed today, and NowDay records the day of year of the last
 * claim. CheckIsNewDay must run before FreshDayState, because DayNumber stays -1 until the first
 * new-day check. Claims go through GetRewards, whose item callbacks store the claim, refresh the
 * view and raise OnGetReward and the notifications.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DailyBonusControl : MonoBehaviour
{
    public delegate void GetReward();
    /// <summary>
    /// Raised from the completion callback of either claim, after FreshDayState has redrawn the
    /// items.
    /// </summary>
    public static event GetReward OnGetReward;

    public enum loopType
    {
        //循环重复计算天数 到下一天仍是最后一天
        continueLastDay = 0,
        //到最后一天 会再从第一天开始计算
        restart = 1
    }

    /// <summary>
    /// NowDay and CheckDay hold DateTime.DayOfYear values (1 to 366). DayNumber holds a 0-based
    /// index into dayList, and the two HasGot keys hold 0 or 1.
    /// </summary>
    const string NowDay = "NowDay";
    /// <summary>
    /// Public because DayLayoutMove reads the current index to scroll the row.
    /// </summary>
    public const string DayNumber = "DayNumber";
    const string HasGotReward = "HasGotReward";
    const string HasGotADsReward = "HasGotADsReward";
    const string CheckDay = "CheckDay";

    public loopType dayLoop = loopType.restart;

    /// <summary>
    /// List order is day order; index 0 is the first streak day. SearchDays can rebuild it from the
    /// children.
    /// </summary>
    public List<OneDayItem> dayList;
    public RewardWatchAdButtonItem watchAdToGetMoreReward;
    public Button getRewardButton;
    public GameObject hasGetAllTodayRewardTip;


    void Start()
    {
        // Must come before FreshDayState so that DayNumber is a valid index.
        CheckIsNewDay();
        watchAdToGetMoreReward.finishWatchAdAction = () => { FinishWatchAd(); };
        // A tap on the ad item starts a rewarded ad and passes the item to the SDK. The ad reward
        // itself is paid through finishWatchAdAction.
        watchAdToGetMoreReward.availableActionButton = (target) => {
            OnClickWatchVideo(target);
        };
        getRewardButton.onClick.AddListener(OnClickGetRewards);
        FreshDayState();
    }

    //检查是否有进入新一天
    public void CheckIsNewDay()
    {
        int daynow = PlayerPrefs.GetInt(NowDay, 0);
        // NowDay is the last claim day; CheckDay keeps a later opening of the same day from moving
        // the streak on again.
        if (DateTime.Now.DayOfYear != daynow && PlayerPrefs.GetInt(CheckDay, 0) != DateTime.Now.DayOfYear)
        {
            // Written before anything else so that this block runs once per calendar day, even if
            // nothing is claimed today.
            PlayerPrefs.SetInt(CheckDay, DateTime.Now.DayOfYear);
            PlayerPrefs.SetInt(HasGotReward, 0);
            PlayerPrefs.SetInt(HasGotADsReward, 0);

            // -1 means the streak has never started.
            int todayNumber = PlayerPrefs.GetInt(DayNumber, -1);

            // Example with 7 days: restart sets -1, which the next block turns into 0.
            // continueLastDay sets 5, and a claim yesterday then raises it back to 6, so the last
            // day repeats.
            if (todayNumber == dayList.Count - 1)
            {
                //上一天已经领到最后一天 下一天判定重新开始
                if (dayLoop == loopType.restart)
                {
                    todayNumber = -1;
                    PlayerPrefs.SetInt(DayNumber, todayNumber);
                }
                else if (dayLoop == loopType.continueLastDay)
                {
                    todayNumber = dayList.Count - 2;
                    PlayerPrefs.SetInt(DayNumber, todayNumber);
                }
            }

            // A first run, or a restart after the last day, lands on day 0 without checking the
            // gap since the last claim.
            if (todayNumber == -1)
            {
                todayNumber = 0;
                PlayerPrefs.SetInt(DayNumber, todayNumber);
            }
            else
            {
                // Only a claim on the day before today (December 31st before January 1st too)
                // continues the streak. Any other gap starts again at day 0.
                if (DateTime.Now.AddDays(-1).DayOfYear == daynow)
                {
                    //如果是第二天则 ++天数
                    todayNumber++;
                    PlayerPrefs.SetInt(DayNumber, todayNumber);
                }
                else
                {
                    //否则计算错误
                    todayNumber = 0;
                    PlayerPrefs.SetInt(DayNumber, todayNumber);
                }
            }
        }
    }

    public void FreshDayState()
    {
        // DayNumber must already be 0 or more. The -1 default is not a valid dayList index.
        int todayNumber = PlayerPrefs.GetInt(DayNumber, -1);

        // No claim today: earlier days are marked as got, today is selected, and only the claim
        // button shows.
        if (!HasGot_NomalReward)
        {
            for (int i = 0; i < dayList.Count; i++)
            {
                if (i < todayNumber)
                {
                    dayList[i].SetToHasGet();
                }
            }
            dayList[todayNumber].SetTodayChoosed();

            SetActive(getRewardButton, true);
            SetActive(watchAdToGetMoreReward, false);
            SetActive(hasGetAllTodayRewardTip, false);
        }
        else
        {
            dayList[todayNumber].SetGetNomalReward(false);

            // Both claims done: today is also marked as got (<=), and only the finished tip shows.
            if (HasGot_ADsReward)
            {
                //今天已经完全领取
                for (int i = 0; i < dayList.Count; i++)
                {
                    if (i <= todayNumber)
                    {
                        dayList[i].SetToHasGet();
                    }
                }
                dayList[todayNumber].SetTodayChoosed();

                SetActive(getRewardButton, false);
                SetActive(watchAdToGetMoreReward, false);
                SetActive(hasGetAllTodayRewardTip, true);
            }
            else
            {
                //今天只拿到了一份奖励
                for (int i = 0; i < dayList.Count; i++)
                {
                    if (i < todayNumber)
                    {
                        dayList[i].SetToHasGet();
                    }
                }
                dayList[todayNumber].SetTodayChoosed();
                // Normal reward taken: the ad item is offered for the extra reward.
                dayList[todayNumber].SetWatchAds();

                SetActive(getRewardButton, false);
                SetActive(watchAdToGetMoreReward, true);
                SetActive(hasGetAllTodayRewardTip, false);
            }
        }
    }

    /// <summary>
    /// Both overloads route visibility through UnlockTypePanel.ToggleOjectActive, one for
    /// components and one for GameObjects.
    /// </summary>
    void SetActive<T>(T item, bool active) where T : Component
    {
        UnlockTypePanel.ToggleOjectActive<T>(item, active);
    }
    void SetActive(GameObject item, bool active)
    {
        UnlockTypePanel.ToggleOjectActive(item, active);
    }

    public void OnClickGetRewards()
    {
        if (!HasGot_NomalReward)
        {
            GetRewards();
            // Disables the Button component, so further taps do nothing until it is enabled again.
            getRewardButton.enabled = false;
        }
    }

    public void OnClickGetRewards_Delay(float delayTime)
    {
        if (!HasGot_NomalReward)
        {
            // Invoked by method name, so renaming DelayOnClickGetRewards would silently stop the
            // claim. The flag is checked again when the claim runs.
            Invoke("DelayOnClickGetRewards", delayTime);
        }
    }

    void DelayOnClickGetRewards()
    {
        GetRewards();
    }

    /// <summary>
    /// nomalReward true claims the normal reward, and false claims the ad reward. Its flag is written
    /// at once, so a second claim before the effect ends pays nothing; NowDay and the refresh are
    /// written in the item's completion callback.
    /// </summary>
    public void GetRewards(bool nomalReward = true, bool watchAdsReward = false)
    {
        // Read once and captured by the callbacks, so the effect pays the day that was current
        // when the claim started.
        int dayNumber = PlayerPrefs.GetInt(DayNumber, -1);

        if (nomalReward)
        {
            if (HasGot_NomalReward) return;
            // Set before the effect plays, so a repeated call returns at the check above.
            HasGot_NomalReward = true;
            dayList[dayNumber].GetNomalReward(() =>
            {
                dayList[dayNumber].InvokeRewardEvent(nomalReward, false);

                PlayerPrefs.SetInt(HasGotReward, 1);
                // CheckIsNewDay compares this value with yesterday's day of year to decide whether
                // the streak continues.
                PlayerPrefs.SetInt(NowDay, DateTime.Now.DayOfYear);
                FreshDayState();

                NotificationCenter.DefaultCenter.PostNotification(this, "FreshCheckState");
                if (OnGetReward != null) OnGetReward();
            });
        }
        else
        {
            if (HasGot_ADsReward) return;
            HasGot_ADsReward = true;
            dayList[dayNumber].GetADsReward(() =>
            {
                dayList[dayNumber].InvokeRewardEvent(false, watchAdsReward);

                PlayerPrefs.SetInt(HasGotADsReward, 1);
                PlayerPrefs.SetInt(NowDay, DateTime.Now.DayOfYear);
                FreshDayState();

                NotificationCenter.DefaultCenter.PostNotification(this, "FreshCheckState");
                if (OnGetReward != null) OnGetReward();
            });
        }

        // Posted as soon as a claim starts, before the item's effect has finished.
        NotificationCenter.DefaultCenter.PostNotification(this, "FreshRedPointSymbol");
    }

    /// <summary>
    /// True on the first call of each calendar day, false on every later call that day. Only the
    /// day of year is compared.
    /// </summary>
    public static bool TodayIsFirstEnterGame()
    {
        const string isFirstEnter = "IsFirstEnter_TodayData";
        int todayEnter = PlayerPrefs.GetInt(isFirstEnter, 0);

        if (DateTime.Now.DayOfYear != todayEnter)
        {
            PlayerPrefs.SetInt(isFirstEnter, DateTime.Now.DayOfYear);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Static and backed by PlayerPrefs, so any class can read the state without an instance. Only
    /// this class can write it.
    /// </summary>
    public static bool HasGot_NomalReward
    {
        get
        {
            return PlayerPrefs.GetInt(HasGotReward, 0) == 1;
        }
        private set
        {
            PlayerPrefs.SetInt(HasGotReward, value ? 1 : 0);
        }
    }

    public static bool HasGot_ADsReward
    {
        get
        {
            return PlayerPrefs.GetInt(HasGotADsReward, 0) == 1;
        }
        private set
        {
            PlayerPrefs.SetInt(HasGotADsReward, value ? 1 : 0);
        }
    }

    /// <summary>
    /// If the last claim was not today, both flags are cleared; DayNumber and CheckDay stay as they
    /// are. Returns false only when the last claim was today and the ad reward is taken. A day with
    /// only the normal reward claimed gives true.
    /// </summary>
    public static bool CheckDailyCanUse()
    {
        int daynow = PlayerPrefs.GetInt(NowDay, 0);
        if (DateTime.Now.DayOfYear != daynow)
        {
            PlayerPrefs.SetInt(HasGotReward, 0);
            PlayerPrefs.SetInt(HasGotADsReward, 0);
        }

        bool ret = false;
        if (DateTime.Now.DayOfYear != daynow || !HasGot_ADsReward || !HasGot_ADsReward)
            ret = true;

        return ret;
    }

    //============观看广告完成这里获取倍率奖励===========
    void OnClickWatchVideo(RewardWatchAdButtonItem target)
    {
        SDKManager.Instance().WatchRewardAd(target);
    }
    /// <summary>
    /// Reached through finishWatchAdAction, set in Start. It claims the ad reward and disables the
    /// ad item's component.
    /// </summary>
    public void FinishWatchAd()
    {
        GetRewards(false, true);
        watchAdToGetMoreReward.enabled = false;
    }

    //从新查找天数gameobject
    [ContextMenu("查找days")]
    public void SearchDays()
    {
        // Editor helper. It collects OneDayItems from this object and its active children in
        // hierarchy order.
        dayList.Clear();
        var allObjs = GetComponentsInChildren<OneDayItem>();
        for (int i = 0; i < allObjs.Length; i++)
        {
            dayList.Add(allObjs[i]);
        }
    }
}
