/*
 * Runs an oil refill dialog offering oil for coins, for a rewarded ad or for an in-app purchase,
 * and masks the options that do not apply. CheckBuyState sets the masks from OilAdder's state at
 * start and again on each CheckBuyState notification, while Update refreshes the refill countdown
 * and the oil displayers every frame. Each successful refill adds oil through OilAdder, lets the
 * player's car be controlled again, invokes addOilAction and then closes through OnClose, which
 * sets postOnBuyOil, invokes closeAction and destroys the dialog.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;

using PromotSystemLibrary;

public class OilAddCanvas : SDKComponent
{
    public RewardWatchAdButtonItem WatchReward;

    public GameObject watchADsMask;
    public GameObject buyButtonMask;

    public GameObject buyButton;
    public GameObject waitBuyButton;

    public Text remainTime_24Hour; //已购买恢复OIL剩余时间
    public Text remainTime_OneLife;//单次恢复OIL剩余时间

    public Text watchAdAwardPesentText;
    public float watchAdAwardPesent = 50;
    public string oilPrice = "$1.99";
    public string oilKey = "OilKey_2.99";

    public int needCoins = 7000;
    public float coinsAwardPesent = 30;

    public GameObject garageButton;

    public Text realMoneyText;

    public UnityEngine.Events.UnityAction addOilAction;
    public UnityEngine.Events.UnityAction closeAction;

    public List<PropertyDisplayer> oilStates = new List<PropertyDisplayer>();

    public Image coinBuyMask;

    public bool foreverOil
    {
        get
        {
            return OilAdder.GetSington().foreverOil;
        }
    }

    void Start()
    {
        if (WatchReward != null)
        {
            // The ad button reports completion and clicks back to this dialog; without WatchReward
            // the ad path is not wired.
            WatchReward.finishWatchAdAction = SuccessWatchADs;
            WatchReward.availableActionButton = OnClickWatchVideo;
        }

        CheckBuyState();
        NotificationCenter.DefaultCenter.AddObserver(this, "CheckBuyState");

        StartFreshData();
    }


    public void StartFreshData()
    {

    }

    public void CheckBuyState()
    {
        // With the purchase active, ad and coin refills are masked and the waiting button shows
        // only while the oil is not permanent; otherwise ad and coin refills are masked only while
        // oil is full.
        if (OilAdder.GetSington().IsRealMoneyOilBuyState)
        {
            waitBuyButton.SetActive(!foreverOil);
            watchADsMask.SetActive(true);
            buyButtonMask.SetActive(foreverOil);

            coinBuyMask.gameObject.SetActive(true);
        }
        else
        {
            if (OilAdder.GetSington().OilIsFull())
            {
                watchADsMask.SetActive(true);
                coinBuyMask.gameObject.SetActive(true);
            }
            else
            {
                watchADsMask.SetActive(false);
                coinBuyMask.gameObject.SetActive(false);
            }

            waitBuyButton.SetActive(false);
            buyButtonMask.SetActive(false);
        }


        if (OilAdder.InUsingOilScene())
        {
            garageButton.SetActive(true);
        }
        else
        {
            garageButton.SetActive(false);
        }
    }
    public void Update()
    {
        FreshTime();

        // The percentage is rounded for the displayers, so 67.4 shows as 67.
        PropertyDisplayer.Fill(oilStates, Mathf.RoundToInt(OilAdder.GetSington().OilPesent()));
    }

    public void FreshTime()
    {
        //判断恢复OIL是否已经满了
        if (!OilAdder.GetSington().OilIsFull())
        {
            OilAdder.GetSington().SetTime(remainTime_OneLife, OilAdder.GetSington().remainAddoilTime);
        }
        else
        {
            // When oil is full the countdown is shown as zero instead of the remaining refill
            // time.
            OilAdder.GetSington().SetTime(remainTime_OneLife, 0);
        }
    }

    public void addOilByCoins()
    {
        // With 8000 coins and needCoins 7000, the player keeps 1000 and gets coinsAwardPesent of
        // oil; with fewer coins an info window is shown with "GoShop" passed as its action.
        if (Main.Sington().nowCoins >= needCoins)
        {
            MasterAudio.PlaySound("Buy");
            OilAdder.GetSington().AddPlayerLift(coinsAwardPesent);
            CarParkGameRule.instanse.userCar.canControl = true;
            Main.Sington().nowCoins -= needCoins;
            if (addOilAction != null) { addOilAction.Invoke(); }
            OnClose();
        }
        else
        {
            InfoWindowsCtrl.AddInfo(gameObject, "Not enough cash!\nDo you wanna buy some?", "GoShop");
        }
    }

    //购买内购
    public void OnRealMoneyBuy()
    {
        SDKManager.Instance().BillItem(this, oilKey);
    }

    //购买到OIL
    public override void BuySucceeded()
    {
        MasterAudio.PlaySound("Buy");

        OilAdder.GetSington().IsRealMoneyOilBuyState = true;

        //记录本此恢复OIL时间
        PlayerPrefs.SetString(OilAdder.GetSington().futureTime_24Hour_Oil, (DateTime.Now.DayOfYear * (60 * 60 * 24) + DateTime.Now.TimeOfDay.TotalSeconds + (60 * 60 * 24) * 9999).ToString());

        OilAdder.GetSington().AddPlayerLift(Main.Sington().GetUserData().MaxOil);
        CarParkGameRule.instanse.userCar.canControl = true;

        //在开车状态下，通知UI界面执行向左摇动的动画
        OilAdder.GetSington().showADsFlag = true;

        // Takes the first OiShowlPanel found in the scene to hide its refill button, so one must
        // exist.
        FindObjectOfType<OiShowlPanel>().clickBtn.SetActive(false);
        if (addOilAction != null) { addOilAction.Invoke(); }

        OnClose();
    }

    //看广告视频
    void SuccessWatchADs()
    {
        MasterAudio.PlaySound("Buy");

        OilAdder.GetSington().AddPlayerLift(watchAdAwardPesent);
        CarParkGameRule.instanse.userCar.canControl = true;

        //在开车状态下，通知UI界面执行向左摇动的动画
        OilAdder.GetSington().showADsFlag = true;

        if (addOilAction != null) { addOilAction.Invoke(); }

        OnClose();
    }
    void OnClickWatchVideo(RewardWatchAdButtonItem target)
    {
        SDKManager.Instance().WatchRewardAd(target);
    }

    public void OnClose()
    {
        // Set on every close, whether oil was bought or the dialog was only dismissed.
        OilAdder.GetSington().postOnBuyOil = true;
        if (closeAction != null) { closeAction.Invoke(); }
        Destroy(gameObject);
    }

    void GoShop()
    {
        wSingleton<milaTor.Widget.WidgetManager>.Instance.Push(milaTor.Widget.WidgetName.ShopPanle, true, false, false, false);
    }

    //view all oil
    public void OnGarage()
    {
        Loading.LoadScene("Garage");
    }
}
