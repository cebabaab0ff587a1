/*
 * Drives the level flow end to end through the engine host. It covers the cover screen and mode
 * flags, the level-select pages, a timed level's pick-up and drop-off areas, winning, failing,
 * pausing, the HUD readouts, free mode and getting on and off the bike. Each test sets saved state
 * through Main.Sington() or ModeInfo.GetSington() before loading a scene, then advances frames
 * with EngineHost.Step or Run and asserts on objects found by hierarchy path. The helpers move the
 * bike, start a level and drive level 1's fixed route, so the coordinates and trigger order they
 * encode must stay in step with the ingame scene.
 */
using System.Reflection;
using GameDataEditor;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelsTests : TestBase
{
    static string Text(string path) => Find<Text>(path).text;

    /// <summary>
    /// Level data is read through the game's own accessor, so values written here, such as
    /// nowStars, are what later scene loads in the same test show.
    /// </summary>
    static GDELevelDataData Level(int i) => Main.Sington().GetNowLevelData(i);

    /// <summary>
    /// Teleports the bike instead of driving it and advances exactly one frame, so a trigger area
    /// at that spot must react within that frame for the next assertion to see it.
    /// </summary>
    static void Drive(float x, float z)
    {
        Find("World/Bike").transform.position = new Vector3(x, 0, z);
        EngineHost.Step();
    }

    /// <summary>
    /// The level number is stored before the load so that the ingame scene builds that level; one
    /// step follows before any assertion.
    /// </summary>
    static void PlayLevel(int level)
    {
        Main.Sington().GetUserData().nowlevel = level;
        SceneManager.LoadScene("ingame");
        EngineHost.Step();
    }

    /// <summary>
    /// Visits level 1's four route points in order, at x = -600 and z = -40, -80, -120, -160:
    /// pick-up 1, drop-off 1, pick-up 2, drop-off 2, as LevelShowsAreasInTurnAndFinishingWins
    /// checks point by point. Each visit is a single frame, so the route takes four frames.
    /// </summary>
    static void FinishLevel()
    {
        for (int z = 40; z <= 160; z += 40) Drive(-600, -z);
    }

    [Fact]
    public void CoverSetsModeDefaultsShowsHelpAfterFirstEntryAndStartsFreeMode()
    {
        // The first visit to Cover records that it has run, starts in level mode and keeps Help
        // hidden; Help appears only after free mode has been entered once.
        SceneManager.LoadScene("Cover");
        EngineHost.Step();
        Assert.Equal(1, PlayerPrefs.GetInt("FristTime_Set"));
        Assert.True(ModeInfo.GetSington().IsInLevelMode);
        Assert.False(Find("Canvas/Help").activeSelf);

        EngineHost.Click(Find("Canvas/FreeButton"));
        EngineHost.Step();
        Assert.True(ModeInfo.GetSington().IsInFreeMode);
        Assert.False(ModeInfo.GetSington().IsInLevelMode);
        Assert.True(ModeInfo.GetSington().HaveEnteredFreeMode);
        // Free mode reaches the ingame scene within two seconds of the tap, not on the same frame.
        EngineHost.Run(2);
        Assert.Equal("ingame", EngineHost.ActiveScene);

        // A second visit after free mode opens Help and leaves level mode off.
        SceneManager.LoadScene("Cover");
        EngineHost.Step();
        Assert.True(Find("Canvas/Help").activeSelf);
        Assert.False(ModeInfo.GetSington().IsInLevelMode);
        // The old cover object is kept to show that Back destroys it. Unity's overloaded ==
        // reports a destroyed object as null, which Assert.Null would not, while the reloaded
        // scene provides a new Canvas/Cover.
        GameObject cover = Find("Canvas/Cover");
        EngineHost.Click(Find("Canvas/Help/Back"));
        EngineHost.Run(1.5f);
        Assert.True(cover == null);
        Assert.Equal("Cover", EngineHost.ActiveScene);
        Assert.NotNull(Find("Canvas/Cover"));
    }

    [Fact]
    public void ModeInfoKeepsFlagsAndCarPlaceAndFreeLevelInfoShowsTheStarSum()
    {
        ModeInfo mode = ModeInfo.GetSington();
        // GameStartSet writes the free-mode flag to PlayerPrefs as 1.
        mode.IsInFreeMode = true;
        mode.GameStartSet();
        Assert.Equal(1, PlayerPrefs.GetInt("IsFreeMode"));
        // A stored value of 2 reads as not in level mode.
        PlayerPrefs.SetInt("IsLevelMode", 2);
        Assert.False(mode.IsInLevelMode);
        mode.StoreCarPosition(new Vector3(1, 2, 3), new Vector3(0, 90, 0));
        Assert.Equal(new Vector3(1, 2, 3), mode.oldCarPosition());
        Assert.Equal(new Vector3(0, 90, 0), mode.oldCarAngle());

        // The free-mode button shows the star total over the levels: 3 + 2 = 5.
        Level(1).nowStars = 3;
        Level(2).nowStars = 2;
        SceneManager.LoadScene("Cover");
        EngineHost.Step();
        Assert.Equal("5", Text("Canvas/FreeButton/Stars"));
    }

    [Fact]
    public void LevelSelectShowsLevelsPagedAndLoadsTheChosenOne()
    {
        // Level 1 has 2 stars and the current level is 11 of 12, so the panel opens on the second
        // of two pages, where LevelIcon11 still shows its lock.
        Level(1).nowStars = 2;
        Main.Sington().GetUserData().nowlevel = 11;
        SceneManager.LoadScene("Garage");
        EngineHost.Step();
        EngineHost.Click(Find("Canvas/Levels"));
        EngineHost.Step();
        LevelSelect select = Find<LevelSelect>("Canvas/LevelSelect");
        Assert.Equal(12, select.levelList.Count);
        Assert.Equal(2, select.pageSelect.pages.Count);
        Assert.False(select.pageSelect.pages[0].activeSelf);
        Assert.True(select.pageSelect.pages[1].activeSelf);
        LevelIcon first = Find<LevelIcon>("Canvas/LevelSelect/Pages/Page0/LevelIcon1");
        Assert.False(first.lockimage.activeSelf);
        // Star images are indexed from 0: with 2 stars, index 1 is lit and index 2 is not.
        Assert.True(first.Stars[1].enabled);
        Assert.False(first.Stars[2].enabled);
        Assert.True(Find("Canvas/LevelSelect/Pages/Page1/LevelIcon11/Lock").activeSelf);

        // After Prev brings back the first page, tapping LevelIcon3 leaves Garage loaded, while
        // LevelIcon1 sets nowlevel to 1 and goes through Loading to ingame.
        EngineHost.Click(Find("Canvas/LevelSelect/Prev"));
        EngineHost.Click(Find("Canvas/LevelSelect/Pages/Page0/LevelIcon3"));
        EngineHost.Step();
        Assert.Equal("Garage", EngineHost.ActiveScene);
        EngineHost.Click(Find("Canvas/LevelSelect/Pages/Page0/LevelIcon1"));
        EngineHost.Step();
        Assert.Equal("Loading", EngineHost.ActiveScene);
        Assert.Equal(1, Main.Sington().GetUserData().nowlevel);
        EngineHost.Run(2);
        Assert.Equal("ingame", EngineHost.ActiveScene);

        SceneManager.LoadScene("Garage");
        EngineHost.Step();
        EngineHost.Click(Find("Canvas/Levels"));
        EngineHost.Step();
        // Back hides the panel and keeps the Garage scene.
        EngineHost.Click(Find("Canvas/LevelSelect/Back"));
        EngineHost.Run(2);
        Assert.Equal("Garage", EngineHost.ActiveScene);
        Assert.False(Find("Canvas/LevelSelect").activeSelf);
    }

    [Fact]
    public void LevelShowsAreasInTurnAndFinishingWins()
    {
        // After 1.5 s the bike sits at its start point and both clocks have counted down in whole
        // seconds. The drop-off for the first parcel stays hidden until its pick-up is reached.
        PlayLevel(1);
        EngineHost.Run(1.5f);
        Assert.Equal(new Vector3(-598, 0, 0), Find("World/Bike").transform.position);
        Assert.Equal("02:58", Text("Canvas/HUD/Time"));
        Assert.Equal("01:28", Text("Canvas/HUD/StarTime"));
        Assert.Equal("0/2", Text("Canvas/HUD/Goods"));
        Assert.False(Find("World/LevelCreator/GetOffMission1").activeSelf);

        // The first pick-up shows its drop-off and keeps the second pick-up hidden. Reaching that
        // drop-off counts one of two goods and only then shows the second pick-up.
        Drive(-600, -40);
        Assert.False(Find("World/LevelCreator/GetOnMission2").activeSelf);
        Assert.True(Find("World/LevelCreator/GetOffMission1").activeSelf);
        Drive(-600, -80);
        Assert.Equal("1/2", Text("Canvas/HUD/Goods"));
        Assert.False(Find("World/LevelCreator/GetOnMission1").activeSelf);
        Assert.True(Find("World/LevelCreator/GetOnMission2").activeSelf);
        Drive(-600, -120);
        Drive(-600, -160);

        // A finish about 1.5 s in earns three of three stars, stores a best time between 1.5 and 2
        // s, unlocks level 2 and moves nowlevel to 2.
        Assert.True(Find("Canvas/Win").activeSelf);
        Assert.Equal("3/3", Text("Canvas/Win/StarInfo"));
        Assert.Equal(3, Level(1).nowStars);
        Assert.True(Level(1).best > 1.5f && Level(1).best < 2);
        Assert.True(Level(2).isunlock);
        Assert.Equal(2, Main.Sington().GetUserData().nowlevel);
        // Coins must equal 5000 plus the time bonus shown on the Win panel, parsed as an integer.
        Assert.Equal(5000 + int.Parse(Text("Canvas/Win/TimeBonus")), Main.Sington().nowCoins);

        // Next has the game rule running level 2 within two seconds.
        EngineHost.Click(Find("Canvas/Win/Next"));
        EngineHost.Run(2);
        Assert.Equal(2, CarParkGameRule.instanse.level);
    }

    [Fact]
    public void StarsFollowTheTimeUsedAndTheBestIsKept()
    {
        // The record starts at 3 stars and a best of 50 s. At 99.5 s the star clock reads 00:20,
        // and this slower finish shows 2 of 3, yet the saved stars and best keep the better
        // earlier values.
        Level(1).nowStars = 3;
        Level(1).best = 50;
        PlayLevel(1);
        EngineHost.Run(99.5f);
        Assert.Equal("00:20", Text("Canvas/HUD/StarTime"));
        FinishLevel();
        Assert.Equal("2/3", Text("Canvas/Win/StarInfo"));
        Assert.Equal(3, Level(1).nowStars);
        Assert.Equal(50, Level(1).best);
    }

    [Fact]
    public void TimeRunningOutFailsAndFromLevelFourOffersTheSkip()
    {
        // Past 181 s the Fail panel says time is up and level 1 offers no skip; driving the route
        // afterwards no longer wins.
        PlayLevel(1);
        EngineHost.Run(181);
        Assert.True(Find("Canvas/Fail").activeSelf);
        Assert.Equal("Time is up!", Text("Canvas/Fail/Hint"));
        Assert.False(Find("Canvas/HUD/Skip").activeSelf);
        FinishLevel();
        Assert.False(Find("Canvas/Win").activeSelf);

        // From level 4 the Skip button is on the HUD by 166 s, with the controls at zero scale.
        // Skip unlocks level 5 and goes to Loading.
        PlayLevel(4);
        EngineHost.Run(166);
        Assert.True(Find("Canvas/HUD/Skip").activeSelf);
        Assert.Equal(Vector3.zero, Find<RectTransform>("Canvas/HUD/Controls").localScale);
        EngineHost.Click(Find("Canvas/HUD/Skip"));
        EngineHost.Step();
        Assert.True(Level(5).isunlock);
        Assert.Equal("Loading", EngineHost.ActiveScene);
    }

    [Fact]
    public void PauseStopsTheClockUntilClosedAndFreeModeUsesItsOwnPanel()
    {
        // While paused, five seconds pass with the clock still on 02:59; after Close, 1.2 s of
        // play brings it to 02:58.
        PlayLevel(1);
        EngineHost.Click(Find("Canvas/HUD/PauseButton"));
        EngineHost.Run(5);
        Assert.True(Find("Canvas/Pause").activeSelf);
        Assert.Equal("02:59", Text("Canvas/HUD/Time"));
        EngineHost.Click(Find("Canvas/Pause/Close"));
        EngineHost.Run(1.2f);
        Assert.False(Find("Canvas/Pause").activeSelf);
        Assert.Equal("02:58", Text("Canvas/HUD/Time"));

        // With free mode set, the same pause button opens FreePause instead of Pause.
        ModeInfo.GetSington().IsInLevelMode = false;
        ModeInfo.GetSington().IsInFreeMode = true;
        PlayLevel(1);
        EngineHost.Click(Find("Canvas/HUD/PauseButton"));
        EngineHost.Step();
        Assert.True(Find("Canvas/FreePause").activeSelf);
        Assert.False(Find("Canvas/Pause").activeSelf);
    }

    [Fact]
    public void SpeedReadoutFollowsTheBike()
    {
        PlayLevel(1);
        // 5 m/s along z reads as 18, that is 5 × 3.6 km/h, after half a second of updates.
        Find<Rigidbody>("World/Bike").velocity = new Vector3(0, 0, 5);
        EngineHost.Run(0.5f);
        Assert.Equal("18", Text("Canvas/HUD/Speed/SpeedText"));
    }

    [Fact]
    public void CreateLevelBuildsMarkersOnTheMapPoints()
    {
        PlayLevel(1);
        LevelCreator creator = Find<LevelCreator>("World/LevelCreator");
        // CreateLevel is private, so it is looked up by name through reflection; renaming it
        // breaks this lookup at run time, not at compile time. GetLevelInfo is then called before
        // the area lists are read.
        typeof(LevelCreator).GetMethod("CreateLevel", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(creator, null);
        EngineHost.Step();
        creator.GetLevelInfo();
        Assert.Equal(2, creator.motorGetOnAreaList.Count);
        Assert.Equal(2, creator.motorGetOffAreaList.Count);
        // After the build no CarStart object remains under LevelCreator, startPoint sits at x =
        // -598, and the first get-on area's parent sits on one of the map's motor mission points.
        Assert.Null(Find("World/LevelCreator/CarStart"));
        Assert.Equal(-598, creator.startPoint.transform.position.x);
        Assert.Contains(creator.currentLevelMap.motorMissionPointList,
            p => p.transform.position == creator.motorGetOnAreaList[0].transform.parent.position);
    }

    [Fact]
    public void FreeModePicksAPairAndSpawnsParkItemsInTurn()
    {
        // Free mode enables exactly one get-on area from the list, together with the free-mode
        // pair.
        ModeInfo.GetSington().IsInLevelMode = false;
        ModeInfo.GetSington().IsInFreeMode = true;
        PlayLevel(1);
        EngineHost.Step();
        LevelCreator creator = Find<LevelCreator>("World/LevelCreator");
        Assert.Single(creator.motorGetOnAreaList.FindAll(a => a.enabled));
        Assert.True(creator.freemodeGetOnArea.enabled && creator.freemodeGetOffArea.enabled);
        Assert.Single(creator.motorGetOnAreaList.FindAll(a => a.transform.parent.gameObject.activeSelf));   // only the picked one shows
        Assert.True(creator.freemodeGetOnArea.transform.parent.gameObject.activeSelf);
        creator.MotorBikeEndGetOff();
        creator.MotorBikeEndGetOff();   // later rounds: the lists keep their length and only the new pick shows
        Assert.Equal(2, creator.motorGetOnAreaList.Count);
        Assert.Single(creator.motorGetOnAreaList.FindAll(a => a.enabled));
        Assert.Single(creator.motorGetOnAreaList.FindAll(a => a.transform.parent.gameObject.activeSelf));
        // A park spot holds a ParkCar clone; once it is destroyed, within 300 s a single new child
        // appears whose name starts with Park but is not ParkCar(Clone).
        Transform spot = Find("World/ParkSpot1").transform;
        Assert.Equal("ParkCar(Clone)", spot.GetChild(0).name);

        Object.Destroy(spot.GetChild(0).gameObject);
        EngineHost.Run(300);
        Assert.Equal(1, spot.childCount);
        Assert.StartsWith("Park", spot.GetChild(0).name);
        Assert.NotEqual("ParkCar(Clone)", spot.GetChild(0).name);
    }

    [Fact]
    public void GoUpTrigerKeysSwitchTheRiderBetweenBikeAndFoot()
    {
        // C gets the rider off: vehicle control and canControl turn off, the camera follows
        // Driver, and Driver stands at local (-1, 0, 0). V remounts only when Driver is close: at
        // x = -5 it does nothing, and at -1 it seats Driver at (0, 1, 0) and puts the camera back
        // on the bike.
        PlayLevel(1);
        RMCRealisticMotorcycleController bike = Find<RMCRealisticMotorcycleController>("World/Bike");
        EngineHost.PressKey(KeyCode.C);
        EngineHost.Run(1.5f);
        Assert.False(bike.GetComponent<VehicleController>().isCanUse);
        Assert.False(bike.canControl);
        Assert.Equal("Driver", CarParkGameRule.instanse.followCamera.target.name);
        Transform driver = Find("World/Bike/Driver").transform;
        Assert.Equal(new Vector3(-1, 0, 0), driver.localPosition);

        driver.localPosition = new Vector3(-5, 0, 0);   // walked away: V does nothing
        EngineHost.Step();
        EngineHost.PressKey(KeyCode.V);
        EngineHost.Run(1.5f);
        Assert.False(bike.canControl);
        driver.localPosition = new Vector3(-1, 0, 0);
        EngineHost.Step();
        EngineHost.PressKey(KeyCode.V);
        EngineHost.Run(1.5f);
        Assert.True(bike.canControl);
        Assert.Equal(bike.transform, CarParkGameRule.instanse.followCamera.target);
        Assert.Equal(new Vector3(0, 1, 0), Find("World/Bike/Driver").transform.localPosition);
    }
}
