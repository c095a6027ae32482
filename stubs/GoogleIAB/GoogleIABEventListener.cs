// Stand-in for Prime31's GoogleIABEventListener (Google Play billing plug-in), in this project's form:
// while enabled it hands each GoogleIABManager event on to the External… delegate that its owner set.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GoogleIABEventListener : MonoBehaviour
{
    public Action ExternalBillingSupportedEvent;
    public Action<string> ExternalBillingNotSupportedEvent;
    public Action<List<GooglePurchase>, List<GoogleSkuInfo>> ExternalQueryInventorySucceededEvent;
    public Action<string> ExternalQueryInventoryFailedEvent;
    public Action<string, string> ExternalPurchaseCompleteAwaitingVerificationEvent;
    public Action<GooglePurchase> ExternalPurchaseSucceededEvent;
    public Action<string, int> ExternalPurchaseFailedEvent;
    public Action<GooglePurchase> ExternalConsumePurchaseSucceededEvent;
    public Action<string> ExternalConsumePurchaseFailedEvent;

    void OnEnable()
    {
        GoogleIABManager.billingSupportedEvent += BillingSupported;
        GoogleIABManager.billingNotSupportedEvent += BillingNotSupported;
        GoogleIABManager.queryInventorySucceededEvent += QueryInventorySucceeded;
        GoogleIABManager.queryInventoryFailedEvent += QueryInventoryFailed;
        GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += PurchaseCompleteAwaitingVerification;
        GoogleIABManager.purchaseSucceededEvent += PurchaseSucceeded;
        GoogleIABManager.purchaseFailedEvent += PurchaseFailed;
        GoogleIABManager.consumePurchaseSucceededEvent += ConsumePurchaseSucceeded;
        GoogleIABManager.consumePurchaseFailedEvent += ConsumePurchaseFailed;
    }

    void OnDisable()
    {
        GoogleIABManager.billingSupportedEvent -= BillingSupported;
        GoogleIABManager.billingNotSupportedEvent -= BillingNotSupported;
        GoogleIABManager.queryInventorySucceededEvent -= QueryInventorySucceeded;
        GoogleIABManager.queryInventoryFailedEvent -= QueryInventoryFailed;
        GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= PurchaseCompleteAwaitingVerification;
        GoogleIABManager.purchaseSucceededEvent -= PurchaseSucceeded;
        GoogleIABManager.purchaseFailedEvent -= PurchaseFailed;
        GoogleIABManager.consumePurchaseSucceededEvent -= ConsumePurchaseSucceeded;
        GoogleIABManager.consumePurchaseFailedEvent -= ConsumePurchaseFailed;
    }

    void BillingSupported() { ExternalBillingSupportedEvent?.Invoke(); }
    void BillingNotSupported(string error) { ExternalBillingNotSupportedEvent?.Invoke(error); }
    void QueryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) { ExternalQueryInventorySucceededEvent?.Invoke(purchases, skus); }
    void QueryInventoryFailed(string error) { ExternalQueryInventoryFailedEvent?.Invoke(error); }
    void PurchaseCompleteAwaitingVerification(string purchaseData, string signature) { ExternalPurchaseCompleteAwaitingVerificationEvent?.Invoke(purchaseData, signature); }
    void PurchaseSucceeded(GooglePurchase purchase) { ExternalPurchaseSucceededEvent?.Invoke(purchase); }
    void PurchaseFailed(string error, int response) { ExternalPurchaseFailedEvent?.Invoke(error, response); }
    void ConsumePurchaseSucceeded(GooglePurchase purchase) { ExternalConsumePurchaseSucceededEvent?.Invoke(purchase); }
    void ConsumePurchaseFailed(string error) { ExternalConsumePurchaseFailedEvent?.Invoke(error); }
}
