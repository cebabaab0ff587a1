/*
 * Tests the fuel of the ingame scene. The bike burns fuel by the distance it covers, a timer adds
 * it back in steps of 10 %, and an empty tank takes control away and opens the refill canvas. That
 * canvas sells fuel for coins, a rewarded ad or a purchase that only pays out once Unibiller
 * completes it. Distance comes either from the Rigidbody's velocity, which the bike stub turns
 * into movement each frame, or from Drive, which moves the bike directly. Checks read the user
 * data's gameOil, the HUD texts, which canvas children are active, and log lines for sound and
 * vibration.
 */
using System.Collections.Generic;
using GameDataEditor;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class FuelTests : TestBase
{
    const string OilCanvas = "OilAddCanvas(Clone)";

    static GDEUserDataData User => Main.Sington().GetUserData();
    /// <summary>
    /// Looked up again on each use, because every test loads the scene anew.
    /// </summary>
    static RMCRealisticMotorcycleController Bike => Find<RMCRealisticMotorcycleController>("World/Bike");

    static void LoadIngame()
    {
        SceneManager.LoadScene("ingame");
        EngineHost.Step();
    }

    // Drives the bike that many metres on, as the host's move does.
    static void Drive(float metres)
    {
        Find("World/Bike").transform.position += new Vector3(0, 0, metres);
        EngineHost.Step();
        EngineHost.Step();
    }

    static void OpenCanvas()
    {
        // The Add button has to be active for this click, so the test that hides it calls OnBuyOil
        // directly.
        Assert.True(EngineHost.Click(Find("Canvas/HUD/Oil/Add")));
        EngineHost.Run(0.2f);
    }

    [Fact]
    public void DrivingBurnsRefillStepsAndEmptyTankStopsTheBikeAndOpensTheCanvas()
    {
        LoadIngame();
        // 20 m/s for 10 s covers 200 m, which burns 2 % of a full tank.
        Bike.GetRigid.velocity = new Vector3(0, 0, 20);
        EngineHost.Run(10);
        Assert.InRange(User.gameOil, 97.8f, 98.2f); // 200 m driven: 2 %

        Bike.GetRigid.velocity = Vector3.zero;
        // 5000 m burn 50 %, leaving about 48 %; when the refill timer runs out one step gives 58
        // %, and 60 s later the next step gives 68 %.
        Drive(5000); // 50 % more
        EngineHost.Run(OilAdder.GetSington().remainAddoilTime + 0.1f);
        Assert.InRange(User.gameOil, 57.9f, 58.1f); // one step of 10 %
        EngineHost.Run(60);
        Assert.InRange(User.gameOil, 67.9f, 68.1f);

        // 30000 m would burn 300 %, but the tank stops at 0, the bike loses control and the canvas
        // opens a moment later.
        Drive(30000);
        Assert.Equal(0, User.gameOil);
        Assert.False(Bike.canControl);
        EngineHost.Run(0.2f);
        Assert.NotNull(Find(OilCanvas));
    }

    [Fact]
    public void PanelShowsPercentFillCountdownAndWarnsWhenLow()
    {
        var log = new List<string>();
        var keep = EngineHost.Log;
        // Log lines are caught for this test only and the previous handler is put back in finally,
        // so other tests log as before.
        EngineHost.Log = log.Add;
        try
        {
            LoadIngame();
            Drive(3000);
            EngineHost.Run(1.5f);
            Assert.Equal("70%", Find<Text>("Canvas/HUD/Oil/Percent").text);
            Assert.InRange(Find<Image>("Canvas/HUD/Oil/Fill").fillAmount, 0.69f, 0.71f);
            Assert.Equal("00:59", Find<Text>("Canvas/HUD/Oil/Remain").text);
            Assert.False(Find("Canvas/HUD/Oil/Warning").activeSelf);
            Assert.DoesNotContain("Handheld.Vibrate", log);

            // 6600 m more leave about 4 %, low enough for the warning; over the 3 s the warning
            // sound plays once and the vibration twice.
            Drive(6600);
            EngineHost.Run(3);
            Assert.True(Find("Canvas/HUD/Oil/Warning").activeSelf);
            Assert.Single(log.FindAll(l => l == "MasterAudio: OilWarning"));
            Assert.Equal(2, log.FindAll(l => l == "Handheld.Vibrate").Count); // at most once per 2 s

            // A refill step above the limit ends the warning.
            EngineHost.Run(60);
            // One refill step takes about 4 % up to about 14 %.
            Assert.False(Find("Canvas/HUD/Oil/Warning").activeSelf);
        }
        finally { EngineHost.Log = keep; }
    }

    [Fact]
    public void CoinsRefillWhenEnoughElseTheDialogOffersTheShop()
    {
        LoadIngame();
        // 8000 m leave 20 %; the 5000 coins do not cover the price, so the dialog offers the shop
        // instead of refilling.
        Drive(8000);
        OpenCanvas();
        Assert.False(Find(OilCanvas + "/CoinBuy/Mask").activeSelf);
        EngineHost.Click(Find(OilCanvas + "/CoinBuy"));
        EngineHost.Step();
        Assert.Equal("Not enough cash!\nDo you wanna buy some?", Find<Text>("Canvas/Dialog(Clone)/Info").text);
        Assert.Equal(5000, Main.Sington().nowCoins);
        EngineHost.Click(Find("Canvas/Dialog(Clone)/Yes"));
        EngineHost.Step();
        Assert.NotNull(Find("Canvas/ShopPanle(Clone)"));

        // With 8000 coins the refill costs 7000, leaving 1000, and adds 30 %, giving 50 %, and the
        // canvas closes.
        Main.Sington().nowCoins = 8000;
        EngineHost.Click(Find(OilCanvas + "/CoinBuy"));
        EngineHost.Step();
        Assert.Equal(1000, Main.Sington().nowCoins);
        Assert.InRange(User.gameOil, 49.9f, 50.1f);
        Assert.Null(Find(OilCanvas));
    }

    [Fact]
    public void WatchingAnAdAddsItsPercentAndGivesControlBack()
    {
        LoadIngame();
        Drive(30000);
        EngineHost.Run(0.2f);
        Assert.False(Bike.canControl);
        // The failed attempt leaves the canvas open, so the second click can still find WatchAd.
        RewardedAdNetwork.IsReady = false;                   // no ad to play: nothing is added
        EngineHost.Click(Find(OilCanvas + "/WatchAd"));
        EngineHost.Run(1.2f);
        Assert.InRange(User.gameOil, -0.1f, 0.1f);
        RewardedAdNetwork.IsReady = true;
        EngineHost.Click(Find(OilCanvas + "/WatchAd"));
        EngineHost.Run(1.2f);
        Assert.InRange(User.gameOil, 49.9f, 50.1f);
        Assert.True(Bike.canControl);
        Assert.Null(Find(OilCanvas));
    }

    [Fact]
    public void RealMoneyStaysUnpaidUntilCompletedThenFillsAndMasksForGood()
    {
        LoadIngame();
        // 6000 m leave 40 %, which stays unchanged while the purchase is only pending.
        Drive(6000);
        OpenCanvas();
        EngineHost.Click(Find(OilCanvas + "/Buy"));
        EngineHost.Run(1);
        Assert.Contains("OilKey_2.99", Unibiller.pendingPurchases);
        Assert.InRange(User.gameOil, 39.9f, 40.1f);
        Assert.NotNull(Find(OilCanvas));

        Unibiller.CompletePurchase("OilKey_2.99");
        EngineHost.Step();
        Assert.Equal(100, User.gameOil);
        Assert.True(OilAdder.GetSington().IsRealMoneyOilBuyState);
        Assert.True(OilAdder.GetSington().foreverOil);
        Assert.False(Find("Canvas/HUD/Oil/Add").activeSelf);
        Assert.Null(Find(OilCanvas));

        // The bought tank stays full while driving, and a canvas shows every option masked.
        Drive(30000);
        Assert.Equal(100, User.gameOil);
        // The Add button is hidden now, so the canvas is opened through the HUD panel's method.
        Find<OiShowlPanel>("Canvas/HUD/Oil").OnBuyOil();
        EngineHost.Run(0.2f);
        Assert.True(Find(OilCanvas + "/WatchAd/Mask").activeSelf);
        Assert.True(Find(OilCanvas + "/CoinBuy/Mask").activeSelf);
        Assert.True(Find(OilCanvas + "/Buy/Mask").activeSelf);
        Assert.False(Find(OilCanvas + "/WaitBuy").activeSelf);
    }

    [Fact]
    public void ABoughtDayEndingIsPostedToTheOpenCanvas()
    {
        LoadIngame();
        // A paid state without foreverOil shows the waiting mark and keeps the Buy option open.
        OilAdder.GetSington().IsRealMoneyOilBuyState = true;
        OpenCanvas();
        Assert.True(Find(OilCanvas + "/WaitBuy").activeSelf); // 24 h, not for good
        Assert.False(Find(OilCanvas + "/Buy/Mask").activeSelf);

        // The canvas follows the change within one frame; with the tank full there is nothing to
        // refill, so the ad option is masked.
        OilAdder.GetSington().IsRealMoneyOilBuyState = false;
        EngineHost.Step();
        Assert.False(Find(OilCanvas + "/WaitBuy").activeSelf);
        Assert.True(Find(OilCanvas + "/WatchAd/Mask").activeSelf); // full tank: nothing to refill
    }

    [Fact]
    public void ClosingAnEmptyTankReopensTheCanvasAndARefillStepFreesTheBike()
    {
        LoadIngame();
        Drive(30000);
        EngineHost.Run(0.2f);
        // Closing while the tank is empty does not last: the canvas comes back within 0.2 s and
        // the bike stays stopped.
        EngineHost.Click(Find(OilCanvas + "/Close"));
        EngineHost.Step();
        Assert.Null(Find(OilCanvas));
        EngineHost.Run(0.2f);
        Assert.NotNull(Find(OilCanvas));
        Assert.False(Bike.canControl);

        // One refill step of 10 % is enough to give the bike control back.
        EngineHost.Run(60);
        Assert.InRange(User.gameOil, 9.9f, 10.1f);
        Assert.True(Bike.canControl);
    }

    [Fact]
    public void GarageButtonShowsInTheFuelSceneAndLoadsTheGarage()
    {
        LoadIngame();
        OpenCanvas();
        Assert.True(Find(OilCanvas + "/Garage").activeSelf);
        // The scene change takes some time, so the host runs 2 s before the active scene is
        // checked.
        EngineHost.Click(Find(OilCanvas + "/Garage"));
        EngineHost.Run(2);
        Assert.Equal("Garage", EngineHost.ActiveScene);
    }
}
