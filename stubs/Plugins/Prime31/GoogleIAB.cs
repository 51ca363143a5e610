// Stand-in for Prime31's Google Play billing plug-in (GoogleIAB, GoogleIABManager, GooglePurchase,
// GoogleSkuInfo): answers unpaid. Billing is supported, the inventory holds no purchase, every
// purchase fails through purchaseFailedEvent. Only a test's own call to
// GoogleIAB.TestCompletePurchase makes a purchase succeed.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace P31
{
    public static class GoogleIAB
    {
        // Purchases a test completed and the game has not consumed yet.
        static readonly List<GooglePurchase> s_unconsumed = new List<GooglePurchase>();

        public static void init(string publicKey)
        {
            GoogleIABManager.RaiseBillingSupported();
        }

        public static void setAutoVerifySignatures(bool shouldVerify)
        {
        }

        public static void unbindService()
        {
        }

        public static void queryInventory(string[] skus)
        {
            GoogleIABManager.RaiseQueryInventorySucceeded(new List<GooglePurchase>(), new List<GoogleSkuInfo>());
        }

        public static void purchaseProduct(string sku)
        {
            Debug.Log("GoogleIAB: purchase of " + sku + " refused (unpaid)");
            GoogleIABManager.RaisePurchaseFailed("Purchase of " + sku + " was not paid.");
        }

        public static void consumeProduct(string sku)
        {
            GooglePurchase purchase = s_unconsumed.Find(p => p.productId == sku);
            if (purchase == null)
            {
                Debug.Log("GoogleIAB: consume of " + sku + " refused (not owned)");
                GoogleIABManager.RaiseConsumePurchaseFailed(sku + " is not owned.");
                return;
            }

            s_unconsumed.Remove(purchase);
            GoogleIABManager.RaiseConsumePurchaseSucceeded(purchase);
        }

        /// <summary>
        /// Test only: delivers a paid purchase of sku through purchaseSucceededEvent, as the store
        /// would after the player paid. The purchase can then be consumed once.
        /// </summary>
        public static void TestCompletePurchase(string sku)
        {
            GooglePurchase purchase = new GooglePurchase(sku, GooglePurchase.GooglePurchaseState.Purchased);
            s_unconsumed.Add(purchase);
            GoogleIABManager.RaisePurchaseSucceeded(purchase);
        }
    }

    public static class GoogleIABManager
    {
        public static event Action billingSupportedEvent;
        public static event Action<string> billingNotSupportedEvent;
        public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
        public static event Action<string> queryInventoryFailedEvent;
        public static event Action<GooglePurchase> purchaseSucceededEvent;
        public static event Action<string> purchaseFailedEvent;
        public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
        public static event Action<string> consumePurchaseFailedEvent;

        internal static void RaiseBillingSupported()
        {
            if (billingSupportedEvent != null)
                billingSupportedEvent();
        }

        internal static void RaiseQueryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
        {
            if (queryInventorySucceededEvent != null)
                queryInventorySucceededEvent(purchases, skus);
        }

        internal static void RaisePurchaseSucceeded(GooglePurchase purchase)
        {
            if (purchaseSucceededEvent != null)
                purchaseSucceededEvent(purchase);
        }

        internal static void RaisePurchaseFailed(string error)
        {
            if (purchaseFailedEvent != null)
                purchaseFailedEvent(error);
        }

        internal static void RaiseConsumePurchaseSucceeded(GooglePurchase purchase)
        {
            if (consumePurchaseSucceededEvent != null)
                consumePurchaseSucceededEvent(purchase);
        }

        internal static void RaiseConsumePurchaseFailed(string error)
        {
            if (consumePurchaseFailedEvent != null)
                consumePurchaseFailedEvent(error);
        }
    }

    public class GooglePurchase
    {
        public enum GooglePurchaseState
        {
            Purchased
        }

        public string productId;
        public GooglePurchaseState purchaseState;

        public GooglePurchase(string productId, GooglePurchaseState purchaseState)
        {
            this.productId = productId;
            this.purchaseState = purchaseState;
        }

        public override string ToString()
        {
            return "GooglePurchase " + productId + " (" + purchaseState + ")";
        }
    }

    // The inventory never lists any product details, so nothing is read from these.
    public class GoogleSkuInfo
    {
    }
}
