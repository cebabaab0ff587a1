/*
 * Runs the first-purchase offer panel and grants the rewards for bought items. Start fills the
 * item list and sets the arrow buttons; while the panel is enabled, the arrows page through
 * selectType1 and refresh which arrow can be pressed. FistPurchase logs the sale, grants the item
 * through the static RewardItem and plays the item's animation. RewardItem chooses the grant by
 * the item's type key and, by default, then posts page-refresh and reward notifications.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using GameDataEditor;
using bravonia;

public class FirstPurchaseControl : MonoBehaviour 
{
    public SelectType1 selectType1;
    public Button leftButton;
    public Button rightButton;
    public FirstPurchaseFill purchaseFill;

    public string analyticsKeyWord = "first purchase";

    void Start()
    {
        purchaseFill.CreateItems();
        FreshButtonState();
    }

    void OnEnable()
    {
        AnalyticsEvent.LogItemShowMenuEvent(analyticsKeyWord);
        // The listeners are added here and removed in OnDisable, so disabling and re-enabling the
        // panel does not stack duplicate handlers.
        leftButton.onClick.AddListener(OnLeft);
        rightButton.onClick.AddListener(OnRight);
    }

    void OnDisable()
    {
        leftButton.onClick.RemoveListener(OnLeft);
        rightButton.onClick.RemoveListener(OnRight);
    }

	public void FistPurchase( FirstPurchaseItem purchaseItem ) 
	{
        AnalyticsEvent.LogItemSuccessEvent(analyticsKeyWord + " -> " + purchaseItem.item.purchaseId + " promotion: " + purchaseItem.sellPromotionInfoItem.purchaseId + " - purchased");
        RewardItem(this, purchaseItem.item, analyticsKeyWord);
        purchaseItem.ShowItemAniamtor();
	}

    public void OnLeft()
    {
        selectType1.PageStep(-1);
        FreshButtonState();
    }

    public void OnRight()
    {
        selectType1.PageStep(1);
        FreshButtonState();
    }

    public void FreshButtonState()
    {
        // Each arrow can be pressed only when selectType1 reports a page in that direction, so
        // after a step to the last page that arrow is turned off.
        leftButton.interactable = selectType1.IsPrePageActionAble;
        rightButton.interactable = selectType1.IsNextPageActionAble;
    }

    public static void RewardItem(Component aSender, GDEUnLockItemData item, string keyword = "", bool postNotification = true)
    {
        // Item types are matched by comparing the type key with the enum names as text; a type not
        // listed here grants nothing but still posts the notifications.
        if(item.itemType.Key == GDEItemTypeDataKeys.CashPack.ToString())
        {
            CashReward(aSender, item.coin);
            AnalyticsEvent.LogItemSuccessEvent(keyword + " Coin Package " + item.coin);
        }
        else if(item.itemType.Key == GDEItemTypeDataKeys.Vehicle.ToString())
        {
            // Uses the car list of a Garage in the scene when one exists, so the unlock flag is
            // set on the records it holds; otherwise it falls back to the full data list.
            Garage garage = Object.FindObjectOfType<Garage> ();
            List<GDECarData> dataList = null;
            if (garage != null)
            {
                dataList = garage.cars;
            }
            else
            {
                dataList = GDEDataExtensions.GetDataList<GDECarData>();
            }

            for (int i = 0; i < dataList.Count; i++)
            {
                // Stops at the first car whose unlock item key equals the bought item's key; when
                // nothing matches, no car is unlocked and no vehicle event is logged.
                if (dataList[i].unLockItem.Key == item.Key)
                {
                    CarReward(aSender, dataList[i]);
                    AnalyticsEvent.LogItemSuccessEvent(keyword + " Vehicle Index " + i.ToString());
                    break;
                }
            }
        }
        else if(item.itemType.Key == GDEItemTypeDataKeys.Scene.ToString())
        {           
            List<GDESceneDataData> dataList = GDEDataExtensions.GetDataList<GDESceneDataData>();

            for (int i = 0; i < dataList.Count; i++)
            {
                if (dataList[i].unLockItem.Key == item.Key)
                {
                    MapReward(aSender, dataList[i]);
                    AnalyticsEvent.LogItemSuccessEvent(keyword + " Map Index " + i.ToString());
                    break;
                }
            }
        }
        else if(item.itemType.Key == GDEItemTypeDataKeys.RemoveAd.ToString())
        {
            PurchaseRemoveAdButton.CloseAds(true, true, true); 
        }
        
        item = GDEDataExtensions.TryGetCustom<GDEUnLockItemData>(item.Key);

        // When postNotification is false, the reward is still granted but no refresh notification
        // is sent.
        if(postNotification)
        {
            //UI状态刷新
            NotificationCenter.DefaultCenter.PostNotification(aSender, "FreashPage");
            NotificationCenter.DefaultCenter.PostNotification(aSender,"PurchaseRewardEvent");
        }
    }

    public static void CashReward(Component aSender, int number)
    {
        Main.EarnMoney(number, false);
    }

    static void CarReward(Component aSender, GDECarData cardata)
    {
        // Null or empty records are skipped, so nothing is unlocked or passed to Main for them.
        if(!cardata.IsNullOrEmpty())
        {
            cardata.isunlock = true;

            Main.SellUnlockItems<GDECarData>(cardata);
        }
    }

    static void MapReward(Component aSender, GDESceneDataData sceneData)
    {
        if(!sceneData.IsNullOrEmpty())
        {
            sceneData.isunlock = true;
                        
            Main.SellUnlockItems<GDESceneDataData>(sceneData);
        }
    }
}
