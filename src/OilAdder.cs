using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The bike's oil (user record gameOil of MaxOil): burns while the player's bike drives, refills one
/// step every oilAddTime, and stays full while a real-money oil purchase lasts. Created on demand and
/// kept across scenes.
/// </summary>
public class OilAdder : MonoBehaviour
{
    static OilAdder sington;

    // PlayerPrefs key holding the end of the bought state, in seconds counted as
    // DayOfYear * 86400 + seconds of the day (as OilAddCanvas.BuySucceeded writes it).
    public string futureTime_24Hour_Oil = "futureTime_24Hour_Oil";

    // A refill step is 10 % of MaxOil every 60 s (unscaled), and driving burns 1 % of MaxOil
    // every 100 m (the distance the bike's Speed, in km/h, covers).
    public float oilAddTime = 60;
    public float oilAddPesent = 10;
    public float burnPesentPerMeter = 0.01f;

    /// <summary>Seconds left until the next refill step.</summary>
    public float remainAddoilTime;

    /// <summary>Raised by OilAddCanvas after oil is added, for the driving HUD's shake animation.</summary>
    public bool showADsFlag;

    /// <summary>"OnBuyOil" is posted once while the tank is empty; OilAddCanvas.OnClose raises this again,
    /// so closing the canvas on an empty tank opens it again.</summary>
    public bool postOnBuyOil = true;

    bool lastBuyState;
    RMCRealisticMotorcycleController stoppedCar;

    public static OilAdder GetSington()
    {
        if (sington == null)
        {
            GameObject root = new GameObject();
            root.name = "OilAdderSington";
            DontDestroyOnLoad(root);
            sington = root.AddComponent<OilAdder>();
            sington.remainAddoilTime = sington.oilAddTime;
            sington.lastBuyState = sington.IsRealMoneyOilBuyState;
        }
        return sington;
    }

    static double NowSeconds()
    {
        return DateTime.Now.DayOfYear * (60 * 60 * 24) + DateTime.Now.TimeOfDay.TotalSeconds;
    }

    double RemainBuyTime()
    {
        double end;
        double.TryParse(PlayerPrefs.GetString(futureTime_24Hour_Oil), out end);
        return end - NowSeconds();
    }

    /// <summary>True while a bought oil period lasts; setting true starts a 24-hour period, false ends it.</summary>
    public bool IsRealMoneyOilBuyState
    {
        get { return RemainBuyTime() > 0; }
        set { PlayerPrefs.SetString(futureTime_24Hour_Oil, value ? (NowSeconds() + 60 * 60 * 24).ToString() : "0"); }
    }

    /// <summary>A bought period of more than a year (the purchase writes 9999 days) counts as forever.</summary>
    public bool foreverOil
    {
        get { return RemainBuyTime() > 60 * 60 * 24 * 365; }
    }

    /// <summary>Oil refills by itself, with no need to warn: the bought state keeps the tank full.</summary>
    public bool CanUpdateOil()
    {
        return IsRealMoneyOilBuyState;
    }

    /// <summary>Oil burns only in the scene where the player's bike runs.</summary>
    public static bool InUsingOilScene()
    {
        return CarParkGameRule.instanse != null;
    }

    public float OilPesent()
    {
        return Main.Sington().GetUserData().gameOil / Main.Sington().GetUserData().MaxOil * 100;
    }

    public bool OilIsFull()
    {
        return Main.Sington().GetUserData().gameOil >= Main.Sington().GetUserData().MaxOil;
    }

    /// <summary>Adds that percentage of MaxOil, up to MaxOil.</summary>
    public void AddPlayerLift(float pesent)
    {
        var user = Main.Sington().GetUserData();
        user.gameOil = Math.Min(user.MaxOil, user.gameOil + user.MaxOil * pesent / 100);
    }

    /// <summary>Shows the seconds as mm:ss.</summary>
    public void SetTime(Text text, float seconds)
    {
        int s = (int)Math.Ceiling(seconds);
        text.text = string.Format("{0:00}:{1:00}", s / 60, s % 60);
    }

    void Update()
    {
        bool buyState = IsRealMoneyOilBuyState;
        if (buyState != lastBuyState)
        {
            lastBuyState = buyState;
            NotificationCenter.DefaultCenter.PostNotification(this, "CheckBuyState");
        }

        if (buyState)
        {
            if (!OilIsFull()) AddPlayerLift(100);
        }
        else if (OilIsFull())
        {
            remainAddoilTime = oilAddTime;
        }
        else
        {
            remainAddoilTime -= Time.unscaledDeltaTime;
            if (remainAddoilTime <= 0)
            {
                remainAddoilTime = oilAddTime;
                AddPlayerLift(oilAddPesent);
            }
        }

        if (!InUsingOilScene() || CarParkGameRule.instanse.userCar == null) return;
        RMCRealisticMotorcycleController car = CarParkGameRule.instanse.userCar;
        var user = Main.Sington().GetUserData();

        if (!buyState)
        {
            float meters = Mathf.Abs(car.Speed) / 3.6f * Time.deltaTime;
            user.gameOil = Math.Max(0, user.gameOil - user.MaxOil * burnPesentPerMeter / 100 * meters);
        }

        if (user.gameOil <= 0)
        {
            if (car.canControl)
            {
                car.forceStopMotor();
                car.canControl = false;
                stoppedCar = car;
            }
            if (postOnBuyOil)
            {
                postOnBuyOil = false;
                NotificationCenter.DefaultCenter.PostNotification(this, "OnBuyOil");
            }
        }
        else if (stoppedCar == car)
        {
            // Oil came back (refill step or purchase): the bike may drive again.
            stoppedCar = null;
            car.canControl = true;
        }
    }
}
