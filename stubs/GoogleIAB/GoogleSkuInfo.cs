// Stand-in for Prime31's GoogleSkuInfo (Google Play billing plug-in): a product's store listing, read from its key/value form.
using System.Collections.Generic;

public class GoogleSkuInfo
{
    public GoogleSkuInfo(Dictionary<string, object> dict)
    {
        title = Text(dict, "title");
        price = Text(dict, "price");
        type = Text(dict, "type");
        description = Text(dict, "description");
        productId = Text(dict, "productId");
        priceCurrencyCode = Text(dict, "price_currency_code");
        object micros;
        if (dict.TryGetValue("price_amount_micros", out micros) && micros != null)
            priceAmountMicros = System.Convert.ToInt64(micros);
    }

    static string Text(Dictionary<string, object> dict, string key)
    {
        object v;
        return dict.TryGetValue(key, out v) && v != null ? v.ToString() : null;
    }

    public string title { get; private set; }
    public string price { get; private set; }
    public string type { get; private set; }
    public string description { get; private set; }
    public string productId { get; private set; }
    public string priceCurrencyCode { get; private set; }
    public long priceAmountMicros { get; private set; }
}
