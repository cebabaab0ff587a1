using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Billing (Unibill) and rewarded ads for the game's components. Created on demand and kept across
/// scenes; it counts every completed purchase in PlayerPrefs.
/// </summary>
public class SDKManager : MonoBehaviour
{
    const string TotalPurchaseCountKey = "TotalPurchaseCount";

    static SDKManager instance;

    Dictionary<string, SDKComponent> buyers = new Dictionary<string, SDKComponent>();

    public static SDKManager Instance()
    {
        if (instance == null)
        {
            GameObject root = new GameObject();
            root.name = "SDKManager";
            DontDestroyOnLoad(root);
            instance = root.AddComponent<SDKManager>();
        }
        return instance;
    }

    void Awake()
    {
        Unibiller.onPurchaseCompleteEvent += OnPurchaseComplete;
    }

    public bool IsRewardAdReady()
    {
        return RewardedAdNetwork.IsReady;
    }

    public void WatchRewardAd(SDKComponent target)
    {
        RewardedAdNetwork.Show(finished =>
        {
            if (finished) target.OnRewardAdCompleted();
        });
    }

    /// <summary>Asks billing for the product; the buyer gets BuySucceeded when that purchase completes.</summary>
    public void BillItem(SDKComponent target, string productId)
    {
        buyers[productId] = target;
        Unibiller.initiatePurchase(productId);
    }

    public int TotalPurchaseCount()
    {
        return PlayerPrefs.GetInt(TotalPurchaseCountKey, 0);
    }

    void OnPurchaseComplete(PurchaseEvent e)
    {
        PlayerPrefs.SetInt(TotalPurchaseCountKey, TotalPurchaseCount() + 1);
        SDKComponent buyer;
        if (buyers.TryGetValue(e.productId, out buyer))
        {
            buyers.Remove(e.productId);
            if (buyer != null) buyer.BuySucceeded();
        }
    }
}
