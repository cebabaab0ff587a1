// The Garage's shop: the player's coins, the first-purchase offers (one a page) with their bonus badge, and the rewards:
// the reward panel with its watch-ad double, the lucky reward offered by the watch-ad dialog, and the two-state watch-ad button.
using UnityEngine;
using UnityEngine.UI;
using bravonia;

public static partial class Scenes
{
    static partial void BuildGarageShop(Transform canvas, Garage garage)
    {
        // This object has no parent, so it is a scene root rather than part of the canvas.
        Go("FirstPurchaseSingleton").AddComponent<FirstPurchaseSingleton>();
        // The bike models on show, one per car; the Garage shows the chosen one.
        Transform models = Go("Models", canvas).transform;
        // Adds one model per car-data key, in the order the keys are listed, each named by its
        // key.
        foreach (string key in GDEDataExtensions.GetKeysList<GameDataEditor.GDECarData>()) garage.carModels.Add(Go(key, models));

        Coins coins = Add<Coins>("Coins", canvas);
        coins.text = Txt("Text", coins.transform);

        GameObject offers = Go("Offers", canvas);
        FirstPurchaseControl control = offers.AddComponent<FirstPurchaseControl>();
        FirstPurchaseFill fill = offers.AddComponent<FirstPurchaseFill>();
        // The control and the fill share one SelectType1. With a page size of 1, one offer shows
        // at a time, and the Left and Right buttons sit beside it.
        control.selectType1 = fill.selectType1 = Add<SelectType1>("Items", offers.transform);
        control.selectType1.pageSize = 1;
        control.leftButton = Add<Button>("Left", offers.transform);
        control.rightButton = Add<Button>("Right", offers.transform);
        // The control and the fill each hold the other, so both links are set here.
        control.purchaseFill = fill;
        fill.control = control;
        FirstPurchaseCheckButton bonus = Add<FirstPurchaseCheckButton>("FirstBonus", offers.transform);
        bonus.button = Txt("Badge", bonus.transform, "Bonus with your first purchase!").gameObject;

        GameObject panel = Go("Reward", canvas);
        RewardResponses rewards = panel.AddComponent<RewardResponses>();
        rewards.cashAnim = Add<GetRewardAnim>("CashAnim", panel.transform).gameObject;
        rewards.cashAnimText = Txt("Text", rewards.cashAnim.transform);
        // The reward panel starts by showing a value of 100, a total of 0 and a multiplier of x1.
        rewards.TargetText = Txt("Value", panel.transform, "100");
        rewards.TargetTotalText = Txt("Total", panel.transform, "0");
        rewards.TargetMultiText = Txt("Multi", panel.transform, "x1");
        panel.AddComponent<WatchAdGetReward>().watchAdButton = Add<Button>("Double", panel.transform);

        RandomActions lucky = Add<RandomActions>("Lucky", canvas);
        // The possible coin rewards are 1000 as the first reward action and 100 and 500 in the
        // action list.
        lucky.firstRewardAction = new RandomActions.ActionConfigure(() => rewards.CoinReward(1000), 1);
        lucky.actionList.Add(new RandomActions.ActionConfigure(() => rewards.CoinReward(100), 3));
        lucky.actionList.Add(new RandomActions.ActionConfigure(() => rewards.CoinReward(500), 1));
        // The method to call is passed as the string "InvokeRandomAction", which no compile-time
        // check ties to a method.
        Btn("FreeGift", canvas, () => InfoWindowsCtrl.AddWatchADInfo(lucky.gameObject, "Watch an ad for a lucky gift!", "", "", "InvokeRandomAction"));

        WatchAdWitchTwoStates_FlyReward fly = Add<WatchAdWitchTwoStates_FlyReward>("FlyReward", canvas);
        fly.availableObject = Txt("Available", fly.transform, "Watch an ad: +300").gameObject;
        fly.noAvailableObject = Txt("NoAd", fly.transform, "No ad now").gameObject;
        // A successful ad adds 300 coins; the no-ad case shows an info window on the same object.
        fly.OnReward.AddListener(() => rewards.CoinReward(300));
        fly.onNoAvailable.AddListener(() => InfoWindowsCtrl.AddInfo(fly.gameObject, InfoWindowsCtrl.notAdCheckinternet, "", true));
        // The whole FlyReward object is made the button, so a tap anywhere on it starts the video.
        fly.gameObject.AddComponent<Button>().onClick.AddListener(fly.OnClickWatchVideo);
    }
}
