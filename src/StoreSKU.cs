/*
 * Serializable pairing of an app store with a product SKU string.
 */
using System;
using UnityEngine;
[Serializable]
public class StoreSKU
{
    public eCurrentAppStore Store;

    public string SKU;
}
