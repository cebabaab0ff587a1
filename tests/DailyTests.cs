/*
 * Drives the daily bonus of the Garage scene end to end. Each test writes the PlayerPrefs of a
 * last claim, loads the scene, lets the host step frames, then clicks buttons and reads which
 * panel children are active, the money in the user data and the stored streak day. The prefs have
 * to be written before OpenGarage, because the loaded scene reads them. Rewards are paid after a
 * delay, so tests run the host for a time before they check money.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>Days are simulated through the PlayerPrefs keys DailyBonusControl reads (NowDay = day-of-year of the last claim).</summary>
public class DailyTests : TestBase
{
    /// <summary>
    /// Day of the year from the local clock, read once when the class is first used; LastClaim
    /// stores NowDay relative to it, so daysAgo 1 writes Today - 1.
    /// </summary>
    static readonly int Today = DateTime.Now.DayOfYear;

    /// <summary>
    /// The callback runs after the scene's objects exist but before any frame is stepped;
    /// StreakRules and RowStaysAndScrollTurnsOffWhenAllDaysShow use it to change dayLoop or
    /// showNumber before the daily code runs.
    /// </summary>
    static void OpenGarage(Action beforeStart = null)
    {
        SceneManager.LoadScene("Garage");
        if (beforeStart != null) beforeStart();
        EngineHost.Step();
        EngineHost.Step();
    }

    /// <summary>
    /// Reads activeSelf, not activeInHierarchy, so a child can read true while its panel is hidden;
    /// asserts on children are made while the panel is open.
    /// </summary>
    static bool Active(string path) => Find(path).activeSelf;
    static int Money => Main.Sington().GetUserData().money;

    /// <summary>
    /// Writes the four keys of a claim: its day, the streak index and whether the normal and the ad
    /// reward were taken. With the defaults both rewards count as taken; LastClaim(1, 2) gives
    /// NowDay Today - 1, DayNumber 2 and both flags 1.
    /// </summary>
    static void LastClaim(int daysAgo, int dayNumber, bool normal = true, bool ads = true)
    {
        PlayerPrefs.SetInt("NowDay", Today - daysAgo);
        PlayerPrefs.SetInt(DailyBonusControl.DayNumber, dayNumber);
        PlayerPrefs.SetInt("HasGotReward", normal ? 1 : 0);
        PlayerPrefs.SetInt("HasGotADsReward", ads ? 1 : 0);
    }

    /// <summary>
    /// Yesterday's index 2 with both rewards taken moves to 3 today. The rows are numbered from 1,
    /// so indexes 0 to 2 show as Day1 to Day3 with HasGet, and index 3 is Day4, marked Today with
    /// only GetReward on offer.
    /// </summary>
    [Fact]
    public void NewDayMovesTheStreakOnAndDrawsTheDays()
    {
        LastClaim(1, 2);
        OpenGarage();
        Assert.True(Active("Canvas/Daily"));
        Assert.Equal(3, PlayerPrefs.GetInt(DailyBonusControl.DayNumber));
        Assert.False(DailyBonusControl.HasGot_NomalReward);
        for (int i = 1; i <= 3; i++) Assert.True(Active("Canvas/Daily/Scroll/Days/Day" + i + "/HasGet"));
        Assert.False(Active("Canvas/Daily/Scroll/Days/Day4/HasGet"));
        Assert.True(Active("Canvas/Daily/Scroll/Days/Day4/Today"));
        Assert.True(Active("Canvas/Daily/GetReward"));
        Assert.False(Active("Canvas/Daily/WatchAd"));
        Assert.False(Active("Canvas/Daily/AllClaimed"));

        OpenGarage();                                        // a later opening the same day: the streak stays
        // On this second opening the panel has to be opened with the button; the streak and the
        // unclaimed Day4 are as they were.
        Assert.True(EngineHost.Click(Find("Canvas/DailyButton")));
        EngineHost.Step();
        Assert.Equal(3, PlayerPrefs.GetInt(DailyBonusControl.DayNumber));
        Assert.False(Active("Canvas/Daily/Scroll/Days/Day4/HasGet"));
        Assert.True(Active("Canvas/Daily/Scroll/Days/Day4/Today"));
    }

    /// <summary>
    /// From index 4, a two-day gap goes back to 0; from the last index 6 a new day goes to 0 under
    /// restart and stays at 6 under continueLastDay; a second opening on the same day keeps 4.
    /// </summary>
    [Theory]
    [InlineData(2, 4, DailyBonusControl.loopType.restart, 0)]          // a gap starts again
    [InlineData(1, 6, DailyBonusControl.loopType.restart, 0)]          // after the last day
    [InlineData(1, 6, DailyBonusControl.loopType.continueLastDay, 6)]  // stays on the last day
    [InlineData(0, 4, DailyBonusControl.loopType.restart, 4)]          // same day: no change
    public void StreakRules(int daysAgo, int dayNumber, DailyBonusControl.loopType loop, int expected)
    {
        LastClaim(daysAgo, dayNumber);
        OpenGarage(() => Find<DailyBonusControl>("Canvas/Daily").dayLoop = loop);
        Assert.Equal(expected, PlayerPrefs.GetInt(DailyBonusControl.DayNumber));
        // LastClaim marks the ad reward as taken; only a same-day opening keeps that, and any new
        // day clears it.
        Assert.Equal(daysAgo == 0, DailyBonusControl.HasGot_ADsReward);
    }

    [Fact]
    public void ClaimPaysTodayThenTheAdPaysTheBonus()
    {
        // Index 1 yesterday makes today index 2, shown as Day3, which pays 300 here, and the ad
        // pays the same again.
        LastClaim(1, 1);
        OpenGarage();
        int start = Money;
        Assert.True(EngineHost.Click(Find("Canvas/Daily/GetReward")));
        // A second click at once is refused, so the claim runs a single time.
        Assert.False(EngineHost.Click(Find("Canvas/Daily/GetReward")));
        EngineHost.Run(1.1f);
        Assert.Equal(start + 300, Money);
        Assert.True(DailyBonusControl.HasGot_NomalReward);
        Assert.Equal(Today, PlayerPrefs.GetInt("NowDay"));
        Assert.False(Active("Canvas/Daily/GetReward"));
        Assert.True(Active("Canvas/Daily/WatchAd"));
        Assert.True(Active("Canvas/Daily/Scroll/Days/Day3/WatchAds"));
        // The red point stays on while the ad bonus is still open and goes off once both rewards
        // of the day are taken.
        Assert.True(Active("Canvas/DailyButton/RedPoint"));

        Assert.True(EngineHost.Click(Find("Canvas/Daily/WatchAd")));
        EngineHost.Run(2.1f);
        Assert.Equal(start + 600, Money);
        Assert.True(DailyBonusControl.HasGot_ADsReward);
        Assert.False(Active("Canvas/Daily/WatchAd"));
        Assert.True(Active("Canvas/Daily/AllClaimed"));
        Assert.True(Active("Canvas/Daily/Scroll/Days/Day3/HasGet"));
        Assert.False(Active("Canvas/DailyButton/RedPoint"));
    }

    [Fact]
    public void EachRewardOfADayPaysOnceThoughClaimedAgainBeforeTheFirstEnds()
    {
        // With no claim stored this is the first day, index 0, which pays 100 for each reward. The
        // Today tap and the repeated ad clicks, made while the first claim is still pending or
        // after the ad ended, add nothing, so the totals are 100 and then 200.
        OpenGarage();
        int start = Money;
        EngineHost.Click(Find("Canvas/Daily/GetReward"));
        EngineHost.Run(0.3f);
        EngineHost.Click(Find("Canvas/Daily/Scroll/Days/Day1/Today"));
        EngineHost.Run(2f);
        Assert.Equal(start + 100, Money);

        EngineHost.Click(Find("Canvas/Daily/WatchAd"));
        EngineHost.Click(Find("Canvas/Daily/WatchAd"));
        EngineHost.Run(1.1f);                                // the ad has ended, its effect plays
        EngineHost.Click(Find("Canvas/Daily/WatchAd"));
        EngineHost.Run(3f);
        Assert.Equal(start + 200, Money);
    }

    [Fact]
    public void TappingTodayClaimsAfterTheDelay()
    {
        OpenGarage();
        int start = Money;
        Assert.True(EngineHost.Click(Find("Canvas/Daily/Scroll/Days/Day1/Today")));
        EngineHost.Run(0.4f);
        // At 0.4 s the reward is not paid yet; the money check waits until 1.6 s.
        Assert.False(Active("Canvas/Daily/Scroll/Days/Day1/Anim"));
        EngineHost.Run(1.2f);
        Assert.Equal(start + 100, Money);
        Assert.True(DailyBonusControl.HasGot_NomalReward);
        Assert.True(Active("Canvas/Daily/WatchAd"));
    }

    [Fact]
    public void RowScrollsToTodayWhenDaysOutnumberShowNumber()
    {
        // Yesterday's index 4 makes today index 5, the Day6 row, which lies past the days the
        // default showNumber lets show, so the row has to move.
        LastClaim(1, 4);
        OpenGarage();
        EngineHost.Run(1.5f);
        // Day6 sits at x 1020; less the padding 20 and plus offset_XX 400 the row ends at -600.
        Assert.Equal(-600f, Find<RectTransform>("Canvas/Daily/Scroll/Days").anchoredPosition.x, 3);
        Assert.True(Find<ScrollRect>("Canvas/Daily/Scroll").enabled);
    }

    [Fact]
    public void RowStaysAndScrollTurnsOffWhenAllDaysShow()
    {
        LastClaim(1, 4);
        // With showNumber 7 all seven days fit, so the row keeps x 0 and scrolling is turned off.
        OpenGarage(() => Find<DayLayoutMove>("Canvas/Daily").showNumber = 7);
        EngineHost.Run(1.5f);
        Assert.Equal(0f, Find<RectTransform>("Canvas/Daily/Scroll/Days").anchoredPosition.x, 3);
        Assert.False(Find<ScrollRect>("Canvas/Daily/Scroll").enabled);
    }

    [Fact]
    public void PanelOpensOnTheFirstVisitOfTheDayOnly()
    {
        OpenGarage();
        Assert.True(Active("Canvas/Daily"));
        Assert.True(EngineHost.Click(Find("Canvas/Daily/Close")));
        OpenGarage();
        Assert.False(Active("Canvas/Daily"));
        Assert.True(EngineHost.Click(Find("Canvas/DailyButton")));
        Assert.True(Active("Canvas/Daily"));
    }

    [Fact]
    public void FirstEnterAndCanUseAnswerPerDay()
    {
        // Yesterday's stamp makes the first call true; the second call gives false, so the first
        // call has stored today.
        PlayerPrefs.SetInt("IsFirstEnter_TodayData", Today - 1);
        Assert.True(DailyBonusControl.TodayIsFirstEnterGame());
        Assert.False(DailyBonusControl.TodayIsFirstEnterGame());

        // A new day can be used and clears the ad flag; the same day with the ad reward still open
        // can be used; the same day with both rewards taken cannot.
        LastClaim(1, 3);
        Assert.True(DailyBonusControl.CheckDailyCanUse());
        Assert.False(DailyBonusControl.HasGot_ADsReward);
        LastClaim(0, 3, true, false);
        Assert.True(DailyBonusControl.CheckDailyCanUse());
        LastClaim(0, 3);
        Assert.False(DailyBonusControl.CheckDailyCanUse());
    }
}
