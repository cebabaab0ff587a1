/*
 * Keeps a persistent singleton that records whether the first-purchase reward was claimed, stored
 * in PlayerPrefs under "FirstPurchaseReward", and shows the reward tip after the first purchase.
 * Awake keeps the first instance across scenes and subscribes to Unibiller's purchase-complete
 * event. Each completed purchase waits one second, and if the reward is unclaimed and SDKManager
 * counts at least one purchase, half a second later marks it claimed, refreshes the buttons,
 * pushes the tip and fires firstShowAction. When the tip hides, actionAfterFirstRewardTip runs;
 * FirstPurchaseItem sets it.
 */
using UnityEngine;


using System;


using milaTor.Widget;

using UnityEngine.SceneManagement;

using DG.Tweening;

using UnityEngine.Events;

public class FirstPurchaseSingleton : MonoBehaviour
{
	/// <summary>
	/// 购买完毕第一次领取奖励的提示信息
	/// </summary>
	public Action actionAfterFirstRewardTip;

	/// <summary>
	/// 首次购买后奖励
	/// </summary>
	/// <value>当前页首次购买的提示</value>
	[SerializeField]
	public UnityEvent firstShowAction = new UnityEvent();

	/// <summary>
	/// 购买之前需要完成的关卡数
	/// </summary>
	public int requireLevelCount = 3;

	/// <summary>
	/// Set by the first Awake and null until then.
	/// </summary>
	private static FirstPurchaseSingleton _instance = null;

	/// <summary>
	/// 获取单实例的句柄
	/// </summary>
	/// <value>The instance.</value>
	public static FirstPurchaseSingleton instance {
		get {
			return _instance;
		}
	}

    /// <summary>
    /// 是否已领取首次购买奖励
    /// </summary>
    public bool FirstPurchaseReward
    {
        get
        {
            // Only 1 means claimed; a missing key reads as 0.
            return PlayerPrefs.GetInt("FirstPurchaseReward", 0) == 1;
        }

        set
        {
            PlayerPrefs.SetInt("FirstPurchaseReward", value ? 1 : 0);
        }
    }

    [ContextMenu("CheckButtonState")]
	/// <summary>
	/// 检验当前按钮是否可用
	/// 检查是否达到激活标准
	/// 检查是否已经领取（true不可领取，false可领取）
	/// </summary>
	/// <returns><c>true</c>, if button state was checked, <c>false</c> otherwise.</returns>
	public bool CheckButtonState()
	{
		// True only when played levels reach requireLevelCount and the reward is unclaimed; with
		// requireLevelCount 3 and 2 levels played, the result is false.
		bool flag = true;

		if (RatemeLevelHandler.PlayedLevelCount() < requireLevelCount)
		{
			flag = false;
		}
		else
		{
			flag = true;
		}

		if (flag && FirstPurchaseReward)
		{
			flag = false;
		}
	
		Debug.Log(GetType().ToString() + " --> Check State : " + flag);
        return flag;
	}
    
	public void Awake()
	{
		// A later copy destroys its own GameObject before subscribing, so the purchase handler is
		// registered once.
		if(_instance)
		{
			DestroyImmediate(this.gameObject); // instance already exists
			return;
		}
		
		_instance = this;
		// if this gets destroyed it breaks! so keep it alive
		DontDestroyOnLoad(this.gameObject);

        Unibiller.onPurchaseCompleteEvent += onPurchased;
    }

	void Start () {

	}

    void onPurchased(PurchaseEvent e)
    {
        // Waits one second before checking whether this was the first purchase.
        DOVirtual.DelayedCall(1f, () => 
        {
            CheckCheckFirstShowAction();
        });
    }

    /// <summary>
    /// 检验是否可以区的奖励
    /// </summary>
    public void CheckCheckFirstShowAction()
    {
        // 不是首次购买后返回
        if (FirstPurchaseReward == true
            || SDKManager.Instance().TotalPurchaseCount() == 0)
            return;

        GetFirstPurchaseReward();
    }

    public void GetFirstPurchaseReward()
    {
        DOVirtual.DelayedCall(0.5f, () =>
        {
            ShowFirstPurchaseRewardTip();
        });
    }

    void ShowFirstPurchaseRewardTip()
    {
		// Marked claimed before the tip so later purchases pass the check in
		// CheckCheckFirstShowAction, and the buttons are refreshed with the new value.
		FirstPurchaseReward = true;
        FirstPurchaseCheckButton.CheckAllButtonState();

        WidgetManager.Instance.Push(WidgetName.FirstPurchaseTipPanel, true, true, false, false);
        FirstPurchaseTipW firstPurchaseTipW = WidgetManager.Instance.GetWidget(WidgetName.FirstPurchaseTipPanel) as FirstPurchaseTipW;
        firstPurchaseTipW.OnHide.AddListener(CheckAfterRewardTipAction);


        if (firstShowAction != null)
        {
            firstShowAction.Invoke();
        }
    }

    /// <summary>
    /// The delegate is left in place after it runs.
    /// </summary>
    void CheckAfterRewardTipAction()
    {
        if (actionAfterFirstRewardTip != null)
        {
            actionAfterFirstRewardTip.Invoke();
        }
    }
}
