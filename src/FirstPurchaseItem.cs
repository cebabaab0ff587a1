/*
 * Runs a shop entry button that shows an unlock item's price, discount and icon, and starts a
 * purchase through SDKManager when clicked. FillInfo shows the given item as is, or, when it names
 * a firstPurchaseUnlock, the linked item (sellPromotionInfoItem) with a percentage off computed
 * from both usd prices. OnPurchaseClick bills the displayed item, and BuySucceeded fires the
 * reward events, reloads the item and refills the view. While the first-purchase reward is
 * unclaimed, a click can register ShowItemAniamtorWithoutCheck with FirstPurchaseSingleton, so the
 * outlet tip and item animation play after the reward tip closes.
 */
using UnityEngine;

using ExtensityMethodLibrary;

using GameDataEditor;
using UnityEngine.UI;
using UnityEngine.Events;

using DG.Tweening;

using System.Collections.Generic;
using System.Globalization;

using milaTor.Widget;

public class FirstPurchaseItem : SDKComponent {

	/// <summary>
	/// Only when true does ShowItemAniamtorWithoutDelay push the outlet tip; otherwise the delayed
	/// call ends there.
	/// </summary>
	public bool isOutletPanel = false;

	/// <summary>
	/// InApp真实价格
	/// </summary>
	public GDEUnLockItemData item;

	/// <summary>
	/// 促销信息来源
	/// </summary>
	public GDEUnLockItemData sellPromotionInfoItem;

	/// <summary>
	/// 促销信息根节点
	/// </summary>
	public Text promotionInfoValueText;

	/// <summary>
	/// Shows the original item's price (item.usd), while priceText shows the price of the displayed
	/// promotion item.
	/// </summary>
	public Text promotionInfoPriceText;

	public GameObject promotionInfoRoot;

	public Text addText;

	public Text priceText;

	public Image icon;

	/// <summary>
	/// Cached size setter for the current icon; it is fetched again whenever icon points at another
	/// GameObject, since SetIconState can swap icon.
	/// </summary>
	ImageSpriteSizeSetter iconSpriteSizeSetter;

	/// <summary>
	/// 是否去除广告
	/// </summary>
	public bool removeAds = true;

	/// <summary>
	/// 如果当前购买的物品可用
	/// </summary>
	public List<GameObject> availableFlags = new List<GameObject>();

	/// <summary>
	/// 如果当前购买的物品不可用
	/// </summary>
	public List<GameObject> unavailableFlags = new List<GameObject>();

	/// <summary>
	/// Pairs an item type with the root and image used for it; SetIconState activates only the
	/// entries whose image is the chosen one.
	/// </summary>
	[System.Serializable]
	public class ItemTypeIcon{
		public GameDataEditor.GDEItemTypeDataKeys type;
		public GameObject itemTypeRoot;
		public Image icon;
	}

	public List<ItemTypeIcon> iconTypes = new List<ItemTypeIcon>();

	/// <summary>
	/// 首次购买后奖励
	/// </summary>
	public UnityEvent purchaseReward = new UnityEvent();

	/// <summary>
	/// 动画初始化事件
	/// </summary>
	public UnityEvent ItemAniamtionInitEvenet = new UnityEvent();

	/// <summary>
	/// 动画播放事件
	/// </summary>
	[SerializeField]
	public UnityEvent ItemAniamtionEvenet = new UnityEvent();

	/// <summary>
	/// 是否展示了购买得到物体的动画
	/// </summary>
	public bool showedItemAniamtor = false;

	public void Start () {
		// Needs a Button on the same GameObject.
		gameObject.GetComponent<Button>().onClick.AddListener(OnPurchaseClick);
	}

	/// <summary>
	/// 填充信息
	/// firstPurchaseUnlock
	/// firstPurchaseIcon
	/// </summary>
	/// <param name="data">Data.</param>
	public void FillInfo(GDEUnLockItemData data)
	{
		item = data;
		// Main.CheckUnlockItemsAvailable 判断这个物品是否可以购买


		if (promotionInfoPriceText != null)
		{
			promotionInfoPriceText.text = UnlockTypePanel.GetUsdPrice(item.usd);
		}

		// Availability of the original item drives both flag lists and whether the promotion root
		// is shown.
		bool available = Main.CheckUnlockItemsAvailable(item);

		SetAvailbale(available);

		// 没有打折的
		if (string.IsNullOrEmpty(data.firstPurchaseUnlock))
		{
			sellPromotionInfoItem = data;
			ToggleActive(promotionInfoRoot, false);
		}
		else//display reduced item
		{
			// The linked item replaces the original for icon, price, text and billing below.
			GDEDataExtensions.TryGetCustom<GDEUnLockItemData>(data.firstPurchaseUnlock, out sellPromotionInfoItem);
			ToggleActive(promotionInfoRoot, (true && available));

			// Percent off is 100 minus floor(100 × promo / original), with "$" removed and
			// invariant parsing; for "$1.99" against "$4.99", 100 × 0.3988 = 39.88 floors to 39,
			// so "61" is shown.
			if (promotionInfoValueText != null)
				promotionInfoValueText.text = (100 - Mathf.FloorToInt(100f * (float.Parse(sellPromotionInfoItem.usd.Replace("$", string.Empty), CultureInfo.InvariantCulture) / float.Parse(data.usd.Replace("$", string.Empty), CultureInfo.InvariantCulture)))).ToString();
		}

		//设定图片类型
		if (iconTypes.Count > 0)
		{
			// Must run before the sprite is assigned, because it may change which Image icon
			// refers to.
			SetIconState(sellPromotionInfoItem);
		}
				
		icon.sprite = Resources.Load<Sprite>(sellPromotionInfoItem.firstPurchaseIcon);
		// Look up the setter again when none is cached or icon was swapped to another object.
		if (iconSpriteSizeSetter == null || iconSpriteSizeSetter.gameObject != icon.gameObject)
		{
			iconSpriteSizeSetter = icon.GetComponent<ImageSpriteSizeSetter>();
		}
		if (iconSpriteSizeSetter != null)
		{
			iconSpriteSizeSetter.CaculateSize();
		}
		else
		{
			icon.SetNativeSize();
		}

		priceText.text = UnlockTypePanel.GetUsdPrice(sellPromotionInfoItem.usd);
		// Cash packs show their coin amount; every other type shows its info text.
		if (sellPromotionInfoItem.itemType.Key == GDEItemTypeDataKeys.CashPack.ToString())
		{
			addText.text = sellPromotionInfoItem.coin.ToString();
		}
		else
		{
			addText.text = sellPromotionInfoItem.info;
		}
							
		// The GameObject is renamed to the displayed item's key.
		gameObject.name = sellPromotionInfoItem.Key;
	}

	/// <summary>
	/// The two flag lists are always set to opposite states.
	/// </summary>
	public void SetAvailbale(bool available)
	{
		ToggleActive(availableFlags, available);
		ToggleActive(unavailableFlags, (!available));
	}

	static void ToggleActive(List<GameObject> list, bool active)
	{
		UnlockTypePanel.ToggleOjectActive(list, active);
    }

	static void ToggleActive(GameObject obj, bool active)
	{
		UnlockTypePanel.ToggleOjectActive(obj, active);
	}

    /// <summary>
    /// Picks the last iconTypes entry whose type matches the item type, or keeps the current icon
    /// when none matches, then shows only roots and images whose icon is that one; SetActive is
    /// called only when the state differs, and each entry's icon must be non-null here.
    /// </summary>
    public void SetIconState(GDEUnLockItemData data)
    {
		Image currentIcon = null;
        for (int i = 0; i < iconTypes.Count; i++)
        {
			if (iconTypes[i].type.ToString() == data.itemType.Key)
			{
				currentIcon = iconTypes[i].icon;
			}
        }

		if (currentIcon != null)
		{
			this.icon = currentIcon;
		}
		else
		{
			currentIcon = this.icon;
		}

        for (int i = 0; i < iconTypes.Count; i++)
        {
			bool isCurrentIcon = iconTypes[i].icon == currentIcon;
			if (iconTypes[i].itemTypeRoot != null
			    && iconTypes[i].itemTypeRoot.activeSelf != isCurrentIcon)
			{
				iconTypes[i].itemTypeRoot.SetActive(isCurrentIcon);
			}

			if (iconTypes[i].icon.gameObject.activeSelf != isCurrentIcon)
			{
				iconTypes[i].icon.gameObject.SetActive(isCurrentIcon);
            }
        }
    }

	/// <summary>
	/// 购买物品
	/// </summary>
	public void OnPurchaseClick()
	{
		// Items that cannot be bought (none left, or what they unlock is owned) ignore clicks.
		if (!Main.CheckUnlockItemsAvailable(item))
			return;

		// When the flag is set and the reward is unclaimed, the flag is cleared and the tip and
		// animation wait until FirstPurchaseSingleton runs this delegate after its reward tip
		// hides.
		if (showedItemAniamtor && !FirstPurchaseSingleton.instance.FirstPurchaseReward)
		{
			showedItemAniamtor = false;

			FirstPurchaseSingleton.instance.actionAfterFirstRewardTip = ShowItemAniamtorWithoutCheck;
		}

		// Bills the displayed item's purchaseId, not that of item.
		SDKManager.Instance().BillItem(this, sellPromotionInfoItem.purchaseId);
	}

	//SDK购买成功回调，更新UI显示
	public override void BuySucceeded(){
		if (ItemAniamtionInitEvenet != null)
		{
			ItemAniamtionInitEvenet.Invoke();
		}

		if (purchaseReward != null)
		{
			purchaseReward.Invoke();
		}

		// Reloads the item by key so FillInfo sees its updated data, such as availability.
		item = GDEDataExtensions.TryGetCustom<GDEUnLockItemData>(item.Key);
		FillInfo(item);
    }
    
    public void ShowItemAniamtor()
    {
        // Does nothing unless showedItemAniamtor is set.
        if (!showedItemAniamtor)
            return;
        ShowItemAniamtorWithoutCheck();
    }

    [ContextMenu("ShowItemAniamtorWithoutDelay")]
    public void ShowItemAniamtorWithoutCheck()
    {
        // Waits half a second through DOTween before showing the tip.
        DOVirtual.DelayedCall(0.5f, () =>
        {
            ShowItemAniamtorWithoutDelay();
        });
    }

    void ShowItemAniamtorWithoutDelay()
    {
        // Non-outlet items stop here and leave showedItemAniamtor unchanged.
        if (!isOutletPanel)
            return;

        showedItemAniamtor = false;
        
        // Shows the outlet tip with the current icon sprite and plays the item animation when the
        // tip hides.
        WidgetManager.Instance.Push(WidgetName.OutletsTipPanel, true, true, false, false);
        var tip = WidgetManager.Instance.GetWidget(WidgetName.OutletsTipPanel) as ItemsTipW;
        tip.SetIcons(new Sprite[] { icon.sprite });
        tip.OnHide.AddListener(AniamtorAfterTip);
    }
    
    [ContextMenu("AniamtorAfterTip")]
	void AniamtorAfterTip()
	{
        if (ItemAniamtionEvenet != null)
        {
            // Fires the animation event one second after the tip hides.
            DOVirtual.DelayedCall(1f, () =>
            {
                ItemAniamtionEvenet.Invoke();
            });
        }
	}
}
