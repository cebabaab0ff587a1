// Stand-in for Unibill (in-app purchase plug-in). The store answers unpaid: a requested purchase never completes by itself;
// only a test's own call of CompletePurchase completes one.
using System;
using System.Collections.Generic;
using UnityEngine;

public class PurchaseEvent
{
    public readonly string productId;

    public PurchaseEvent(string productId) { this.productId = productId; }
}

public static class Unibiller
{
    public static event Action<PurchaseEvent> onPurchaseCompleteEvent;
    // Product ids asked for and not completed, oldest first.
    public static readonly List<string> pendingPurchases = new List<string>();

    static Unibiller()
    {
        EngineHost.Resetting += () => { pendingPurchases.Clear(); onPurchaseCompleteEvent = null; };
    }

    public static void initiatePurchase(string productId)
    {
        pendingPurchases.Add(productId);
        Debug.Log("Unibill: purchase of " + productId + " requested");
    }

    // Tests only: the store reports that purchase as paid.
    public static void CompletePurchase(string productId)
    {
        pendingPurchases.Remove(productId);
        if (onPurchaseCompleteEvent != null) onPurchaseCompleteEvent(new PurchaseEvent(productId));
    }
}
