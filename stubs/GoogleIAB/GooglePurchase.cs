// Stand-in for Prime31's GooglePurchase (Google Play billing plug-in): a purchase record; the stand-in leaves it unsigned.
public class GooglePurchase
{
    public enum GooglePurchaseState { Purchased, Canceled, Refunded }

    public GooglePurchase(string sku)
    {
        productId = sku;
        purchaseState = GooglePurchaseState.Purchased;
        originalJson = "{\"productId\":\"" + sku + "\",\"purchaseState\":0}";
        signature = string.Empty;
    }

    public string productId { get; private set; }
    public GooglePurchaseState purchaseState { get; private set; }
    public string originalJson { get; private set; }
    public string signature { get; private set; }
}
