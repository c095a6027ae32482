// Stand-in for Prime31's GoogleIABManager (Google Play billing plug-in): holds the billing events and fires GoogleIAB's answers in its Update.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GoogleIABManager : MonoBehaviour
{
    public static event Action billingSupportedEvent;
    public static event Action<string> billingNotSupportedEvent;
    public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
    public static event Action<string> queryInventoryFailedEvent;
    public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
    public static event Action<GooglePurchase> purchaseSucceededEvent;
    public static event Action<string, int> purchaseFailedEvent;
    public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
    public static event Action<string> consumePurchaseFailedEvent;

    static GoogleIABManager instance;
    static List<Action> pending = new List<Action>();

    internal static void Post(Action answer)
    {
        if (instance == null)
        {
            pending.Clear();
            GameObject go = new GameObject("GoogleIABManager");
            DontDestroyOnLoad(go);
            instance = go.AddComponent<GoogleIABManager>();
        }
        pending.Add(answer);
    }

    internal static void Clear() { pending.Clear(); }

    internal static void BillingSupported() { billingSupportedEvent?.Invoke(); }

    internal static void QueryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) { queryInventorySucceededEvent?.Invoke(purchases, skus); }

    internal static void PurchaseFailed(string error, int response) { purchaseFailedEvent?.Invoke(error, response); }

    internal static void PurchaseSucceeded(GooglePurchase purchase, bool awaitVerification)
    {
        if (awaitVerification)
            purchaseCompleteAwaitingVerificationEvent?.Invoke(purchase.originalJson, purchase.signature);
        purchaseSucceededEvent?.Invoke(purchase);
    }

    internal static void ConsumeAnswered(string sku, bool owned)
    {
        if (owned)
            consumePurchaseSucceededEvent?.Invoke(new GooglePurchase(sku));
        else
            consumePurchaseFailedEvent?.Invoke("Item not owned: " + sku);
    }

    /// <summary>
    /// Answers Post queued fire here a frame after their calls, in order; the plug-in's events come
    /// from native billing messages instead.
    /// </summary>
    void Update()
    {
        List<Action> now = new List<Action>(pending);
        pending.Clear();
        foreach (Action a in now)
            a();
    }
}
