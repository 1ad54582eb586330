/*
 * Builds the dictionaries sent to validate a store purchase. IAPValidateRequest.ToDictionary nests
 * DeviceInfo's dictionary under "device" and places Receipt in as it is, so a caller can pass
 * GoogleReceipt.ToDictionary's two-level dictionary there. DeviceInfo needs no setup because its
 * values come from SystemInfo when it is constructed.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The parts of a purchase-validation request: the request itself, the device and the store's
/// receipt.
/// </summary>
public class GarlevanParseInAppValidationManager
{
    public class IAPValidateRequest
    {
        public string BundleID;
        public DeviceInfo Device;
        public string StoreName;
        public object Receipt;

        public Dictionary<string, object> ToDictionary()
        {
            var dict = new Dictionary<string, object>();
            dict.Add("application", BundleID);
            // Device must be set before this call; a null Device throws here, because ToDictionary
            // is called on it.
            dict.Add("device", Device.ToDictionary());
            dict.Add("storename", StoreName);
            dict.Add("receipt", Receipt);
            return dict;
        }
    }

    /// <summary>
    /// Model, name and operating system of this device.
    /// </summary>
    public class DeviceInfo
    {
        /// <summary>
        /// Each new DeviceInfo reads these three values from SystemInfo at the moment it is
        /// constructed.
        /// </summary>
        public string model = SystemInfo.deviceModel;
        public string name = SystemInfo.deviceName;
        public string os = SystemInfo.operatingSystem;

        public Dictionary<string, string> ToDictionary()
        {
            var dict = new Dictionary<string, string>();
            dict.Add("model", model);
            dict.Add("name", name);
            dict.Add("os", os);
            return dict;
        }
    }

    public class GoogleData
    {
        public string orderId;
        public string packageName;
        public string productId;
        public long purchaseTime;
        public string purchaseToken;
    }

    public class GoogleReceipt
    {
        public GoogleData data;
        public string signature;

        /// <summary>
        /// data must be set. The result has two levels: the order fields go in an inner dictionary
        /// under "data", and the signature sits beside it.
        /// </summary>
        public Dictionary<string, object> ToDictionary()
        {
            var dataDict = new Dictionary<string, object>();
            dataDict.Add("orderId", data.orderId);
            dataDict.Add("packageName", data.packageName);
            dataDict.Add("productId", data.productId);
            // purchaseTime stays a long in the dictionary; it is not turned into a string.
            dataDict.Add("purchaseTime", data.purchaseTime);
            dataDict.Add("purchaseToken", data.purchaseToken);

            var dict = new Dictionary<string, object>();
            dict.Add("data", dataDict);
            dict.Add("signature", signature);
            return dict;
        }
    }
}
