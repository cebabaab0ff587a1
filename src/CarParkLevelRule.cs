using GameDataEditor;
using UnityEngine;

/// <summary>
/// The rule of a level (level mode only; it switches itself off in the other modes): the clock counts the level's
/// time down, each park in a get-off area delivers one good, delivering them all wins and the clock running out fails.
/// </summary>
public class CarParkLevelRule : MonoBehaviour
{
    public static CarParkLevelRule instanse;

    public CarParkUICtrl ui;
    public LevelCreator creator;
    // Coins per star earned and per second left at the finish.
    public int starBonus = 100;
    public int timeBonus = 10;

    public int goods;

    GDELevelDataData levelData;

    void Awake()
    {
        instanse = this;
    }

    void Start()
    {
        CarParkGameRule rule = CarParkGameRule.instanse;
        if (!rule.isInLevelMode)
        {
            enabled = false;
            return;
        }
        levelData = Main.Sington().GetNowLevelData(rule.level);
        rule.time = levelData.Time;
        creator.startPoint.GetComponent<CarSpawnPoint>().init();
        ui.SetSkipButtonState(false);
        ui.FreashGoodData(goods + "/" + creator.motorGetOffAreaList.Count);
    }

    void Update()
    {
        CarParkGameRule rule = CarParkGameRule.instanse;
        rule.time = Mathf.Max(0, rule.time - Time.deltaTime);
        ui.FreashStarTime(StarTime(levelData.Time - rule.time));
        if (rule.time == 0)
        {
            Fail();
        }
    }

    /// <summary>
    /// Seconds left before the next star is lost (0 once only the finish is left).
    /// </summary>
    float StarTime(float used)
    {
        foreach (float limit in new[] { levelData.g3st, levelData.g2st, levelData.g1st })
        {
            if (used < limit) return limit - used;
        }
        return 0;
    }

    int Stars(float used)
    {
        int stars = 0;
        foreach (float limit in new[] { levelData.g1st, levelData.g2st, levelData.g3st })
        {
            if (used <= limit) stars++;
        }
        return stars;
    }

    /// <summary>
    /// A park in a get-off area (ParkingGetOffArea calls it before LevelCreator shows the get-on areas again): the pair
    /// is done, so neither area comes back. Ignored once the level is over and outside level mode.
    /// </summary>
    public void Park(ParkingGetOffArea area)
    {
        if (!enabled) return;
        int i = creator.motorGetOffAreaList.IndexOf(area);
        creator.motorGetOnAreaList[i].enabled = false;
        area.enabled = false;
        goods++;
        ui.FreashGoodData(goods + "/" + creator.motorGetOffAreaList.Count);
        if (goods == creator.motorGetOffAreaList.Count)
        {
            Win();
        }
    }

    void Win()
    {
        CarParkGameRule rule = CarParkGameRule.instanse;
        End();
        float used = levelData.Time - rule.time;
        int stars = Stars(used);
        if (stars > levelData.nowStars) levelData.nowStars = stars;
        if (levelData.best == 0 || used < levelData.best) levelData.best = used;
        UnlockNext();
        ui.SetWinInfo(stars * starBonus, (int)rule.time * timeBonus, stars + "/3", TimeText(used) + " (best " + TimeText(levelData.best) + ")");
        // As SetWinInfo says, only the time bonus is money earned.
        Main.EarnMoney(ui.nowGameGetMoney, true);
        ui.OpenWin();
    }

    void Fail()
    {
        End();
        ui.ShowInfo("Time is up!");
        ui.OpenFail();
        ui.SetSkipButtonState(true);
    }

    void End()
    {
        enabled = false;
        CarParkGameRule.instanse.userCar.canControl = false;
    }

    // The next level, when there is one, is unlocked and becomes the level to play.
    void UnlockNext()
    {
        int level = CarParkGameRule.instanse.level + 1;
        GDELevelDataData next;
        if (Main.Sington().GetLevelDataKey(level).TryGetCustom(out next))
        {
            next.isunlock = true;
            Main.Sington().GetUserData().nowlevel = level;
        }
    }

    static string TimeText(float time)
    {
        return string.Format("{0:D2}:{1:D2}", (int)time / 60, (int)time % 60);
    }

    /// <summary>
    /// The skip button (shown from level 4 once a level failed): the next level is unlocked and played.
    /// </summary>
    public void Skip()
    {
        UnlockNext();
        Replay();
    }

    /// <summary>
    /// Plays the user's level (the next one after a win) through the loading screen.
    /// </summary>
    public void Replay()
    {
        Loading.LoadScene("ingame");
    }

    public void BackToGarage()
    {
        Loading.LoadScene("Garage");
    }
}
