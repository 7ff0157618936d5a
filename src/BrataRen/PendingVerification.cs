/*
 * Plain record of a purchase awaiting receipt verification, which IStore stores as JSON. The main
 * constructor copies fixed keys from the receipt dictionary and the event data map, and records
 * the default price and the attempt count. The empty constructor lets JSON deserialization create
 * instances.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BrataRen
{
    public class PendingVerification
    {
        public string receiptKeyAppid;
        public string receiptKeyBundleId;
        public string receiptKeyAppversion;
        public string receiptKeyUserId;
        public string receiptKeyProductId;
        public string receiptKeyReceipt;
        public string receiptKeySignature;

        public string sku;
        public string localAmount;
        public string currency;

        public string receipt;
        public string transactionId;
        public string signature;

        public int defaultPrice;
        public int numberOfTries;

        public PendingVerification()
        {
        }

        public PendingVerification(Dictionary<string, string> receiptDict, Dictionary<string, string> eventDataMap, int defaultPrice, int numberOfTries)
        {
            // Each key read here must exist in receiptDict, and each one below must exist in
            // eventDataMap. A missing key throws KeyNotFoundException before the object is
            // complete.
            receiptKeyAppid = receiptDict["appId"];
            receiptKeyBundleId = receiptDict["bundleId"];
            receiptKeyAppversion = receiptDict["appVersion"];
            receiptKeyUserId = receiptDict["userId"];
            receiptKeyProductId = receiptDict["productId"];
            receiptKeyReceipt = receiptDict["receipt"];
            receiptKeySignature = receiptDict["signature"];

            sku = eventDataMap["sku"];
            localAmount = eventDataMap["local_amount"];
            currency = eventDataMap["currency"];
            receipt = eventDataMap["receipt"];
            transactionId = eventDataMap["transactionID"];
            signature = eventDataMap["signature"];

            this.defaultPrice = defaultPrice;
            this.numberOfTries = numberOfTries;
        }
    }
}
