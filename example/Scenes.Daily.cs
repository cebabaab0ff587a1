// The Garage's daily bonus: a button with a red point that opens the panel, and the panel with seven days in a scrolled row,
// the claim button, the watch-ad bonus button and the all-claimed tip.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static partial void BuildGarageDaily(Transform canvas)
    {
        GameObject panel = Go("Daily", canvas, false);
        DailyBonusControl daily = panel.AddComponent<DailyBonusControl>();
        DayLayoutMove move = panel.AddComponent<DayLayoutMove>();
        move.offset_XX = 400;

        Transform scroll = Add<ScrollRect>("Scroll", panel.transform).transform;
        move.LayoutRoot = Add<RectTransform>("Days", scroll);
        move.LayoutRoot.gameObject.AddComponent<HorizontalLayoutGroup>().padding.left = 20;
        daily.dayList = new List<OneDayItem>();
        for (int i = 0; i < 7; i++)
        {
            // Positions as the layout group leaves them: 200 apart after the left padding.
            OneDayItem day = Add<OneDayItem>("Day" + (i + 1), move.LayoutRoot);
            day.gameObject.AddComponent<RectTransform>().anchoredPosition = new Vector2(20 + 200 * i, 0);
            day.coin = 100 * (i + 1);
            Txt("Coin", day.transform, "" + day.coin);
            day.hasGetMark = Go("HasGet", day.transform, false);
            // Tapping today's day claims once its highlight has shown.
            day.todayMark = Btn("Today", day.transform, () => daily.OnClickGetRewards_Delay(0.5f), false).gameObject;
            day.nomalRewardMark = Go("Nomal", day.transform);
            day.watchAdsMark = Go("WatchAds", day.transform, false);
            day.rewardAnim = Add<GetRewardAnim>("Anim", day.transform, false);
            day.rewardText = Txt("Reward", day.rewardAnim.transform);
            daily.dayList.Add(day);
        }

        daily.getRewardButton = Add<Button>("GetReward", panel.transform);
        daily.watchAdToGetMoreReward = Add<Button>("WatchAd", panel.transform, false).gameObject.AddComponent<RewardWatchAdButtonItem>();
        daily.hasGetAllTodayRewardTip = Txt("AllClaimed", panel.transform, "All of today's rewards claimed").gameObject;
        daily.hasGetAllTodayRewardTip.SetActive(false);
        Btn("Close", panel.transform, () => panel.SetActive(false));

        DailyBonusButton entry = Btn("DailyButton", canvas, () => panel.SetActive(true)).gameObject.AddComponent<DailyBonusButton>();
        entry.dailyPanel = panel;
        entry.redPoint = Go("RedPoint", entry.transform);
    }
}
