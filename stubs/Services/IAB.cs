// Stand-in for the in-app billing service, which is not rebuilt here: it is initialised and
// knows the prices of a small product list of its own. Nothing here buys.
using System.Collections.Generic;
using UnityEngine;

public class SkuDetails
{
    public string ProductId;
    public string PriceValue;
    public string CurrencyCode;
}

public class IAB : MonoBehaviour
{
    public bool IsInitialized = true;

    public List<SkuDetails> Products = new List<SkuDetails>
    {
        new SkuDetails { ProductId = "purchase_diamonds_0", PriceValue = "0.99", CurrencyCode = "USD" },
        new SkuDetails { ProductId = "purchase_diamonds_1", PriceValue = "1.99", CurrencyCode = "USD" },
        new SkuDetails { ProductId = "purchase_diamonds_2", PriceValue = "2.99", CurrencyCode = "USD" },
        new SkuDetails { ProductId = "purchase_diamonds_3", PriceValue = "3.99", CurrencyCode = "USD" },
        new SkuDetails { ProductId = "purchase_diamonds_4", PriceValue = "4.99", CurrencyCode = "USD" },
    };

    /// <summary>Null for a product that the list does not hold.</summary>
    public SkuDetails GetSkuDetails(string sku)
    {
        return Products.Find(p => p.ProductId == sku);
    }
}
