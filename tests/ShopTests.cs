/*
 * Drives the Garage shop through taps on its generated UI: car, paint and wheel cells, the unlock
 * panel's coin and ad paths, and the not-enough-cash dialog. It also covers first-purchase offers
 * billed through Unibiller, reward animations and the weighted random reward picker. Balances
 * start at 5000 here, as the paint purchase shows (5000 - 300 = 4700). Ad rewards arrive only
 * after time has run, so most checks call EngineHost.Run before reading money.
 */
using System.Collections.Generic;
using System.Globalization;
using GameDataEditor;
using milaTor.Widget;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The Garage's shop: cells, unlock panel, first-purchase offers, the dialog and the reward helpers.</summary>
public class ShopTests : TestBase
{
    static void OpenGarage()
    {
        SceneManager.LoadScene("Garage");
        EngineHost.Step();
    }

    /// <summary>
    /// The path is passed as the failure message, so a failed click names the control.
    /// </summary>
    static void Tap(string path) { Assert.True(EngineHost.Click(Find(path)), path); EngineHost.Step(); }
    /// <summary>
    /// A missing object, such as a destroyed clone panel, counts as inactive, and activeInHierarchy
    /// also treats a child of a hidden parent as inactive.
    /// </summary>
    static bool Active(string path) { GameObject go = Find(path); return go != null && go.activeInHierarchy; }
    static string Text(string path) => Find<Text>(path).text;
    static int Money => Main.Sington().GetUserData().money;
    /// <summary>
    /// Reads unlock state through a fresh data object with the item key, not through a cell's view.
    /// </summary>
    static bool Unlocked(string item) => new GDEItemData { Key = item }.isunlock;
    /// <summary>
    /// Both are instantiated under Canvas, hence the (Clone) suffix in their paths.
    /// </summary>
    const string Panel = "Canvas/WatchAdToUnlockItem(Clone)";
    const string Dialog = "Canvas/Dialog(Clone)";

    [Fact]
    public void CarCellsShowLockAndGiftAndTapSelectsTheCar()
    {
        // Cell0 is unlocked, Cell1 is locked with a gift and Cell2 is locked without one; cell
        // index 2 shows Car3.
        OpenGarage();
        Assert.False(Active("Canvas/Cars/Cell0/Lock"));
        Assert.True(Active("Canvas/Cars/Cell1/Lock") && Active("Canvas/Cars/Cell1/Gift"));
        Assert.True(Active("Canvas/Cars/Cell2/Lock") && !Active("Canvas/Cars/Cell2/Gift"));
        Assert.Equal("Car3", Find<Image>("Canvas/Cars/Cell2/View").sprite.name);

        // The selected car changes after a short delay: still Car1 on the tap frame, Car3 after
        // 0.3 s. By then the scroller is at position 2 and only the Car3 model shows.
        Tap("Canvas/Cars/Cell2");
        Assert.Equal("Car1", Find<bravonia.Garage>("Canvas/Garage").nowCar.Key);
        EngineHost.Run(0.3f);
        Assert.Equal("Car3", Find<bravonia.Garage>("Canvas/Garage").nowCar.Key);
        Assert.Equal(2, Find<EnhancedUI.EnhancedScroller.EnhancedScroller>("Canvas/Cars").scrollPosition);
        Assert.True(Active("Canvas/Models/Car3") && !Active("Canvas/Models/Car1"));
    }

    [Fact]
    public void UnlockedPaintAppliesAtOnceAndLockedOneIsBoughtWithCoins()
    {
        OpenGarage();
        Material bike = Find<MeshRenderer>("Canvas/Bike").material;
        // An unlocked paint applies with no panel. A locked one previews its color and opens the
        // panel, and buying it for 300 leaves 4700 and clears the lock.
        Tap("Canvas/Paints/Cell2");
        Tap("Canvas/Paints/Cell0");
        Assert.Equal(Color.red, bike.color);
        Assert.False(Active(Panel));

        Tap("Canvas/Paints/Cell1");
        Assert.Equal(new GDEItemData { Key = "Paint2" }.paintcolor, bike.color);
        Assert.Equal("300", Text(Panel + "/Buy/Price"));
        Tap(Panel + "/Buy");
        Assert.Equal(4700, Money);
        Assert.True(Unlocked("Paint2"));
        Assert.False(Active("Canvas/Paints/Cell1/Lock") || Active(Panel));
    }

    [Fact]
    public void WithoutEnoughCoinsTheDialogOffersTheShopAndAnAdUnlocks()
    {
        OpenGarage();
        // Wheel3 costs 8000, more than the 5000 held, so Buy leaves money and lock unchanged and
        // opens the cash dialog with its cash icon.
        Tap("Canvas/Wheels/Cell2");
        Assert.Equal("8000", Text(Panel + "/Buy/Price"));
        Tap(Panel + "/Buy");
        Assert.Equal(5000, Money);
        Assert.False(Unlocked("Wheel3"));
        Assert.StartsWith("Not enough cash!", Text(Dialog + "/Info"));
        Assert.True(Active(Dialog + "/CashIcon") && !Active(Dialog + "/NoAd"));
        Tap(Dialog + "/No");
        Assert.True(Active(Panel));                       // No calls the cell's OnClick: the panel again
        Tap(Panel + "/Buy");
        // Yes opens the shop panel and closes the dialog.
        Tap(Dialog + "/Yes");
        Assert.True(Active("Canvas/ShopPanle(Clone)"));
        Assert.False(Active(Dialog));

        Tap("Canvas/Wheels/Cell2");
        // The ad unlocks Wheel3 only after it has run, 1.2 s later. The bike wheel then shows
        // Wheel3, and nothing is charged.
        Tap(Panel + "/Watch");
        Assert.False(Unlocked("Wheel3"));
        EngineHost.Run(1.2f);
        Assert.True(Unlocked("Wheel3"));
        Assert.False(Active(Panel) || Active("Canvas/Wheels/Cell2/Lock"));
        Assert.Equal("Wheel3", Find<Image>("Canvas/Wheel").sprite.name);
        Assert.Equal(5000, Money);
    }

    [Fact]
    public void FirstPurchasePanelPagesOffersAndOnlyACompletedPurchaseGrants()
    {
        // French culture writes decimals with a comma, yet prices still show "$1.99", so offer
        // text does not follow the device culture.
        CultureInfo.CurrentCulture = new CultureInfo("fr-FR");   // a device whose decimal separator is a comma
        OpenGarage();
        const string items = "Canvas/Offers/Items/";
        // There are five offer pages; Left is disabled on the first and enabled after Right.
        Assert.Equal(5, Find<SelectType1>("Canvas/Offers/Items").pages.Count);
        Assert.Equal("$1.99", Text(items + "Page0/Car3UnlockSale/Price"));
        Assert.Equal("$4.99", Text(items + "Page0/Car3UnlockSale/Promotion/OldPrice"));
        Assert.Equal("61", Text(items + "Page0/Car3UnlockSale/Promotion/Value"));
        Assert.Equal("Car3", Find<Image>(items + "Page0/Car3UnlockSale/Icon").sprite.name);
        Assert.False(Find<Button>("Canvas/Offers/Left").interactable);
        Tap("Canvas/Offers/Right");
        Assert.True(Active(items + "Page1/Scene2Unlock") && !Active(items + "Page0"));
        Assert.True(Find<Button>("Canvas/Offers/Left").interactable);
        Tap("Canvas/Offers/Left");

        // A tap only queues the product with Unibiller, and after 2 s nothing is granted and no
        // tip shows. CompletePurchase grants the car and marks the offer owned, the cell lock
        // clears on the next step, and a second tap queues nothing.
        Tap(items + "Page0/Car3UnlockSale");
        Assert.Equal(new List<string> { "car3_sale" }, Unibiller.pendingPurchases);
        EngineHost.Run(2);
        Assert.False(new GDECarData { Key = "Car3" }.isunlock);
        Assert.Null(Find("Canvas/FirstPurchaseTipPanel(Clone)"));

        Unibiller.CompletePurchase("car3_sale");
        Assert.True(new GDECarData { Key = "Car3" }.isunlock);
        Assert.True(Active(items + "Page0/Car3UnlockSale/Owned") && !Active(items + "Page0/Car3UnlockSale/Price"));
        EngineHost.Step();
        Assert.False(Active("Canvas/Cars/Cell2/Lock"));
        Tap(items + "Page0/Car3UnlockSale");                // sold out: no second bill
        Assert.Empty(Unibiller.pendingPurchases);
        // 1.6 s after the first completed purchase the tip panel appears and the reward flag is
        // set.
        EngineHost.Run(1.6f);
        Assert.True(Active("Canvas/FirstPurchaseTipPanel(Clone)"));
        Assert.True(FirstPurchaseSingleton.instance.FirstPurchaseReward);
        Tap("Canvas/FirstPurchaseTipPanel(Clone)/Close");

        // Three taps on Right reach Page3. The small cash pack adds 5000 (5000 to 10000) and
        // brings no second tip.
        Tap("Canvas/Offers/Right"); Tap("Canvas/Offers/Right"); Tap("Canvas/Offers/Right");
        Tap(items + "Page3/CashPack1");
        Unibiller.CompletePurchase("cash_small");
        Assert.Equal(10000, Money);
        EngineHost.Run(2);
        Assert.False(Active("Canvas/FirstPurchaseTipPanel(Clone)"));   // once only
    }

    [Fact]
    public void RewardItemGrantsScenesAndRemovesAds()
    {
        // RewardItem unlocks the item's scene without any purchase. Remove-ads sets its prefs key
        // to 1, shows Owned and ignores later taps.
        FirstPurchaseControl.RewardItem(null, GDEDataExtensions.TryGetCustom<GDEUnLockItemData>("Scene2Unlock"), "", false);
        Assert.True(new GDESceneDataData { Key = "Scene2" }.isunlock);
        OpenGarage();
        const string entry = "Canvas/Offers/Items/Page2/RemoveAds";
        Tap("Canvas/Offers/Right"); Tap("Canvas/Offers/Right");
        Tap(entry);
        Unibiller.CompletePurchase("remove_ads");
        Assert.Equal(1, PlayerPrefs.GetInt(PurchaseRemoveAdButton.NoInterstitialAdKey));
        Assert.True(Active(entry + "/Owned") && !Active(entry + "/Price"));
        Tap(entry);                                          // owned: no second bill
        Assert.Empty(Unibiller.pendingPurchases);
    }

    [Fact]
    public void FirstPurchaseBadgeShowsAfterThreePlayedLevelsUntilClaimed()
    {
        OpenGarage();
        Assert.False(Active("Canvas/Offers/FirstBonus/Badge"));
        // Three levels with a star each make the badge show after a recheck; once the reward is
        // claimed, it stays hidden on the next Garage load.
        for (int i = 1; i <= 3; i++) new GDELevelDataData { Key = "Level" + i }.nowStars = 1;
        FirstPurchaseCheckButton.CheckAllButtonState();
        Assert.True(Active("Canvas/Offers/FirstBonus/Badge"));
        FirstPurchaseSingleton.instance.FirstPurchaseReward = true;
        OpenGarage();                                        // the kept singleton stays the one
        Assert.False(Active("Canvas/Offers/FirstBonus/Badge"));
        Assert.Single(Object.FindObjectsOfType<FirstPurchaseSingleton>());
    }

    [Fact]
    public void WatchAdDialogPlaysAnAdWhenReadyAndSaysSoWhenNot()
    {
        OpenGarage();
        // The free gift dialog offers only Watch, whose icon follows ad readiness.
        Tap("Canvas/FreeGift");
        Assert.False(Active(Dialog + "/Buy") || Active(Dialog + "/Yes") || Active(Dialog + "/Ok"));
        Assert.Equal("havead", Find<Image>(Dialog + "/Watch/Icon").sprite.name);
        Tap(Dialog + "/Watch");
        EngineHost.Run(2.2f);
        Assert.Equal(6000, Money);                           // the once-only first lucky reward
        Assert.Null(Find(Dialog));

        // With no ad ready, Watch switches the dialog to its tip form: the no-ad message as info,
        // istip on, NoAd shown and Info hidden. Ok closes it and pays nothing.
        RewardedAdNetwork.IsReady = false;
        Tap("Canvas/FreeGift");
        Assert.Equal("noad", Find<Image>(Dialog + "/Watch/Icon").sprite.name);
        Tap(Dialog + "/Watch");
        EngineHost.Step();
        Assert.Equal(InfoWindowsCtrl.notAdCheckinternet, Text(Dialog + "/Info"));
        Assert.True(Find<InfoWindowsCtrl>(Dialog).istip);
        Assert.True(Active(Dialog + "/NoAd") && !Active(Dialog + "/Info"));
        Tap(Dialog + "/Ok");
        Assert.Null(Find(Dialog));
        EngineHost.Run(2);
        Assert.Equal(6000, Money);
    }

    [Fact]
    public void KeywordPanelsMatchEveryKeywordIgnoringCase()
    {
        // Every keyword must appear, ignoring case, so "No ad yet" fails for lack of INTERNET, and
        // an empty keyword list matches nothing.
        var panel = new InfoWindowsCtrl.SpecialTypePanel { keyWords = { "no ad", "INTERNET" } };
        Assert.True(panel.CheckMatchKeyWords(InfoWindowsCtrl.notAdCheckinternet));
        Assert.False(panel.CheckMatchKeyWords("No ad yet"));
        Assert.False(new InfoWindowsCtrl.SpecialTypePanel().CheckMatchKeyWords("anything"));
    }

    [Fact]
    public void CoinsCountsToTheMoneyAndRewardsPayAfterTheirAnimations()
    {
        OpenGarage();
        // The counter climbs over frames: within 45 steps it reaches 6000 and shows at least one
        // value in between.
        Main.EarnMoney(1000, false);
        var seen = new HashSet<string>();
        for (int i = 0; i < 45; i++) { EngineHost.Step(); seen.Add(Text("Canvas/Coins/Text")); }
        Assert.Equal("6000", Text("Canvas/Coins/Text"));
        Assert.Contains(seen, s => int.Parse(s) > 5000 && int.Parse(s) < 6000);

        // The label and animation show at once, but the 50 is paid only after 1.1 s.
        Find<RewardResponses>("Canvas/Reward").CoinReward(50);
        Assert.Equal("+50", Text("Canvas/Reward/CashAnim/Text"));
        Assert.True(Active("Canvas/Reward/CashAnim"));
        Assert.Equal(6000, Money);
        EngineHost.Run(1.1f);
        Assert.Equal(6050, Money);

        // Multi reads x1, then x2 a second later; after the animations Value shows 200 against
        // Total 100, and Double is hidden.
        Tap("Canvas/Reward/Double");
        EngineHost.Run(1.2f);
        Assert.Equal(6150, Money);                           // the ad doubles the 100 shown
        Assert.Equal("x1", Text("Canvas/Reward/Multi"));
        EngineHost.Run(1);
        Assert.Equal("x2", Text("Canvas/Reward/Multi"));
        EngineHost.Run(2.1f);
        Assert.Equal("200", Text("Canvas/Reward/Value"));
        Assert.Equal("100", Text("Canvas/Reward/Total"));
        Assert.False(Active("Canvas/Reward/Double"));
    }

    [Fact]
    public void RandomActionsPickByWeightAndGiveTheFirstRewardOnce()
    {
        var random = new GameObject().AddComponent<RandomActions>();
        var hits = new int[3];
        // Weights 1 and 3 make a total of 4, so entry 1 is (0.25, 1, 0.75): a band from 1/4 to 1
        // that is 3/4 wide. Over 400 calls the first-reward action runs once and the rest split
        // about 1 : 3, within 80 of exact.
        random.firstRewardAction = new RandomActions.ActionConfigure(() => hits[2]++, 1);
        random.AddActionList(() => hits[0]++, 1);
        random.AddActionList(() => hits[1]++, 3);
        Assert.Equal(new Vector3(0.25f, 1, 0.75f), random.actionRateList[1]);
        for (int i = 0; i < 400; i++) random.InvokeRandomAction();
        Assert.Equal(1, hits[2]);
        Assert.InRange(hits[1], 3 * hits[0] - 80, 3 * hits[0] + 80);

        var again = new GameObject().AddComponent<RandomActions>();
        again.firstRewardAction = new RandomActions.ActionConfigure(() => hits[2]++, 1);
        // With the only weight at zero, no band matches and the index is -1.
        again.SetActionList(new RandomActions.ActionConfigure(() => hits[0]++, 0));
        Assert.Equal(-1, again.GetRandomActionListIndex());  // all weights zero: nothing matches
        again.InvokeRandomAction();
        Assert.Equal(1, hits[2]);                            // the prefs key keeps it once per device
    }

    [Fact]
    public void FlyRewardFollowsAdReadinessAndRewardsAfterTheAd()
    {
        // With no ad, the fly reward shows NoAd and a tap opens the no-ad dialog. Once IsReady
        // turns true, one step switches it to Available, and a tap pays 300 after 2.2 s.
        RewardedAdNetwork.IsReady = false;
        OpenGarage();
        Assert.True(Active("Canvas/FlyReward/NoAd") && !Active("Canvas/FlyReward/Available"));
        Tap("Canvas/FlyReward");
        Assert.Equal(InfoWindowsCtrl.notAdCheckinternet, Text(Dialog + "/Info"));

        RewardedAdNetwork.IsReady = true;
        EngineHost.Step();
        Assert.True(Active("Canvas/FlyReward/Available") && !Active("Canvas/FlyReward/NoAd"));
        Tap("Canvas/FlyReward");
        EngineHost.Run(2.2f);
        Assert.Equal(5300, Money);
    }
}
