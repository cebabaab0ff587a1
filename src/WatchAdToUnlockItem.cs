using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The unlock panel (Resources "WatchAdToUnlockItem"): pay the price in coins, or watch an ad.
/// Buy sends buyFunction to the target, a finished ad sends watchAdFunction; either closes the panel.
/// One panel at a time.
/// </summary>
public class WatchAdToUnlockItem : SDKComponent
{
    static WatchAdToUnlockItem sington;

    public Text info;
    public Text price;

    public GameObject target;
    public string buyFunction;
    public string watchAdFunction;

    public static void AddInfo(GameObject target, string message, string price, string buyFunction, string watchAdFunction)
    {
        CloseInfo();
        sington = ((GameObject)Instantiate(Resources.Load("WatchAdToUnlockItem"))).GetComponent<WatchAdToUnlockItem>();
        sington.transform.SetParent(FinalPosition.GetFWindow(), false);
        sington.info.text = message;
        sington.price.text = price;
        sington.target = target;
        sington.buyFunction = buyFunction;
        sington.watchAdFunction = watchAdFunction;
    }

    public static void CloseInfo()
    {
        if (sington != null)
        {
            Destroy(sington.gameObject);
        }
    }

    public void OnBuy()
    {
        target.SendMessage(buyFunction);
        Destroy(gameObject);
    }

    public void OnWatchAd()
    {
        if (SDKManager.Instance().IsRewardAdReady())
        {
            SDKManager.Instance().WatchRewardAd(this);
        }
        else
        {
            InfoWindowsCtrl.AddInfo(target, InfoWindowsCtrl.notAdCheckinternet, "", true);
        }
    }

    public override void OnRewardAdCompleted()
    {
        target.SendMessage(watchAdFunction);
        Destroy(gameObject);
    }

    public void Close()
    {
        Destroy(gameObject);
    }
}
