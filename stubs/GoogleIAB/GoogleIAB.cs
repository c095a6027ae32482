// Stand-in for Prime31's GoogleIAB (Google Play billing plug-in): answers through GoogleIABManager's events on the next frame.
// A price query answers each asked SKU; a purchase answers unpaid, unless a test has set testPurchasePaid.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Tests")]

public class GoogleIAB
{
    internal static bool testPurchasePaid;
    static bool autoVerifySignatures;
    static List<string> owned = new List<string>();

    /// <summary>
    /// Ignores the key and always reports billing supported; the plug-in can report it unsupported.
    /// </summary>
    public static void init(string publicKey)
    {
        GoogleIABManager.Post(() => GoogleIABManager.BillingSupported());
    }

    public static void setAutoVerifySignatures(bool shouldVerify)
    {
        autoVerifySignatures = shouldVerify;
    }

    public static void queryInventory(string[] skus)
    {
        List<GooglePurchase> purchases = new List<GooglePurchase>();
        foreach (string sku in owned)
            purchases.Add(new GooglePurchase(sku));
        List<GoogleSkuInfo> infos = new List<GoogleSkuInfo>();
        for (int i = 0; i < skus.Length; i++)
        {
            Dictionary<string, object> d = new Dictionary<string, object>();
            d["productId"] = skus[i];
            d["title"] = skus[i];
            d["description"] = skus[i];
            d["type"] = "inapp";
            // Made-up prices by position (1.00, 2.00, …), not store listings.
            d["price"] = (i + 1).ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);
            d["price_amount_micros"] = (i + 1) * 1000000L;
            infos.Add(new GoogleSkuInfo(d));
        }
        GoogleIABManager.Post(() => GoogleIABManager.QueryInventorySucceeded(purchases, infos));
    }

    public static void purchaseProduct(string sku)
    {
        // Fails as a user cancel unless testPurchasePaid; no purchase dialog opens.
        if (!testPurchasePaid)
        {
            GoogleIABManager.Post(() => GoogleIABManager.PurchaseFailed("User canceled.", 1));
            return;
        }
        owned.Add(sku);
        GooglePurchase purchase = new GooglePurchase(sku);
        GoogleIABManager.Post(() => GoogleIABManager.PurchaseSucceeded(purchase, !autoVerifySignatures));
    }

    public static void consumeProduct(string sku)
    {
        bool had = owned.Remove(sku);
        GoogleIABManager.Post(() => GoogleIABManager.ConsumeAnswered(sku, had));
    }

    public static void consumeProducts(string[] skus)
    {
        foreach (string sku in skus)
            consumeProduct(sku);
    }

    public static void unbindService()
    {
        GoogleIABManager.Clear();
    }
}
