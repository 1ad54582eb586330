/*
 * Holds an item's id and quantity plus a per-store SKU list, and looks up the SKU for a given app
 * store.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

[System.Serializable]
public class IAP
{

	public string id;
	public List<StoreSKU> skuList;
	public int quantity;

	public IAP()
	{
		InitSkuList();
	}

	public void InitSkuList()
	{
		// Each entry copies id as it is when this runs, so the constructor's call stores null;
		// call again after setting id.
		skuList = new List<StoreSKU>();
		skuList.Add (new StoreSKU {SKU = id});
        skuList.Add (new StoreSKU { Store = eCurrentAppStore.GooglePlay, SKU = id});
        skuList.Add (new StoreSKU { Store = eCurrentAppStore.AmazonApps, SKU = id});
		skuList.Add (new StoreSKU { Store = eCurrentAppStore.SamsungApps, SKU = id});
	}

	public string GetStoreSku(eCurrentAppStore store)
	{
		StoreSKU SKU = skuList.Where (x => x.Store == store).FirstOrDefault();
		return SKU.SKU;
	}
}
