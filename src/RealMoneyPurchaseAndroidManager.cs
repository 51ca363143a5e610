/*
 * Connects Google Play billing to the shared purchase manager: Awake subscribes to billing events
 * and initializes, BillingSupported marks billing usable and queries inventory, and every
 * purchase, whether new or restored, goes through ProcessPurchase. Keys used by the game are
 * mapped to Google product IDs and back; non-consumables are awarded or revoked right away, while
 * consumables are first consumed and awarded in ConsumedPurchase. A pending purchase's callbacks
 * run only when the finished product matches its key.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using P31;

/// <summary>
/// This is the android android connection and transaction manager. It extends PurchaseManager so
/// that the two manager can just be used interchangably.
/// </summary>
public class RealMoneyPurchaseAndroidManager : RealMoneyPurchaseManager
{
    /// <summary>
    /// Handed to GoogleIAB.init in Awake.
    /// </summary>
    private const string kPrivateKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";

    //              KEY                                     GOOGLE (Android)
    // aa_coins0150 ==> android_aa_coins0150
    // aa_coins0500 ==> android_aa_coins0500
    // aa_coins1750 ==> android_aa_coins1750
    // aa_removeads ==> android_aa_noad
    private readonly string[] m_skus = new string[] {
        "android_aa_coins0150",
        "android_aa_coins0500",
        "android_aa_coins1750",
        "android_aa_noad",
    };

    /// <summary>
    /// Set only by BillingSupported; while false, MakePurchase fails at once and RestorePurchases
    /// does nothing.
    /// </summary>
    private bool m_isSupported;

    /// <summary>
    /// Game key to Google product ID, used when starting a purchase.
    /// </summary>
    private Dictionary<string, string> m_androidKeys;
    /// <summary>
    /// Google product ID back to game key; it must mirror m_androidKeys, or a purchase can start
    /// but never be recognized.
    /// </summary>
    private Dictionary<string, string> m_androidKeysI; // Lookup in the inverse

    /// <summary>
    /// Handlers are attached before init, so billing callbacks raised during setup reach them.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        // Listen to the billing events
        GoogleIABManager.purchaseSucceededEvent += PurchaseSucceeded;
        GoogleIABManager.purchaseFailedEvent += PurchaseFailed;
        GoogleIABManager.queryInventorySucceededEvent += QueryInventorySucceeded;
        GoogleIABManager.queryInventoryFailedEvent += QueryInventoryFailed;
        GoogleIABManager.billingSupportedEvent += BillingSupported;
        GoogleIABManager.billingNotSupportedEvent += BillingNotSupported;
        GoogleIABManager.consumePurchaseSucceededEvent += ConsumedPurchase;
        GoogleIABManager.consumePurchaseFailedEvent += ConsumeFailed;

        // Enable/Disable the signature verification on the client side
        GoogleIAB.setAutoVerifySignatures(true);

        // Initialize with market public key
        GoogleIAB.init(kPrivateKey);

        // Map our keys to the Googles keys
        m_androidKeys = new Dictionary<string, string>();
        // Example: aa_coins0500 is bought as android_aa_coins0500.
        m_androidKeys["aa_coins0150"] = "android_aa_coins0150";
        m_androidKeys["aa_coins0500"] = "android_aa_coins0500";
        m_androidKeys["aa_coins1750"] = "android_aa_coins1750";
        m_androidKeys["aa_removeads"] = "android_aa_noad";

        // Inverse mapping
        m_androidKeysI = new Dictionary<string, string>();
        // Each entry reverses one line above; android_aa_noad maps back to aa_removeads.
        m_androidKeysI["android_aa_coins0150"] = "aa_coins0150";
        m_androidKeysI["android_aa_coins0500"] = "aa_coins0500";
        m_androidKeysI["android_aa_coins1750"] = "aa_coins1750";
        m_androidKeysI["android_aa_noad"] = "aa_removeads";
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // Every handler attached in Awake is removed here, so the static billing events keep no
        // reference to this manager.
        GoogleIABManager.purchaseSucceededEvent -= PurchaseSucceeded;
        GoogleIABManager.purchaseFailedEvent -= PurchaseFailed;
        GoogleIABManager.queryInventorySucceededEvent -= QueryInventorySucceeded;
        GoogleIABManager.queryInventoryFailedEvent -= QueryInventoryFailed;
        GoogleIABManager.billingSupportedEvent -= BillingSupported;
        GoogleIABManager.billingNotSupportedEvent -= BillingNotSupported;
        GoogleIABManager.consumePurchaseSucceededEvent -= ConsumedPurchase;
        GoogleIABManager.consumePurchaseFailedEvent -= ConsumeFailed;

        // Termiante service connnection
        GoogleIAB.unbindService();
    }

    /// <summary>
    /// Billing support triggers an inventory query for all four SKUs, whose result arrives in
    /// QueryInventorySucceeded.
    /// </summary>
    private void BillingSupported()
    {
        Debug.Log("Android Billing Supported!");
        m_isSupported = true;
        GoogleIAB.queryInventory(m_skus);
    }

    /// <summary>
    /// m_isSupported stays false, so later purchases are refused.
    /// </summary>
    private void BillingNotSupported(string error)
    {
        Debug.LogWarning("Android Billing not supported: " + error);
    }

    /// <summary>
    /// If either list is null the method returns without calling ConnectionSuccess. Each owned
    /// purchase is processed again and RestoreSuccess runs once per purchase, so with no purchases
    /// it does not run here.
    /// </summary>
    private void QueryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skuInfo)
    {
        if (skuInfo == null || purchases == null)
        {
            return;
        }
            
        Debug.Log("ANDROID PURCHASES ------");
        foreach (GooglePurchase purchase in purchases)
        {
            Debug.Log(purchase.ToString());

            // Grant new purchases.
            ProcessPurchase(purchase);

            // Dont let them know anything...Just get this going through the system.
            RestoreSuccess();
        }

        Debug.Log("Query Inventory succeeded. SKU Count: " + skuInfo.Count);
        foreach (GoogleSkuInfo skuInfoItem in skuInfo)
        {
            Debug.Log(skuInfoItem.ToString());
        }

        // Reached only when both lists are present.
        ConnectionSuccess();
    }

    private void QueryInventoryFailed(string error)
    {
        // A failed query, including one from RestorePurchases, is reported as a connection
        // failure.
        ConnectionFailed(error);
    }

    /// <summary>
    /// Consumables reach this method after ProcessPurchase asked Google to consume them; the award
    /// happens here, and the pending callback runs only if its key matches.
    /// </summary>
    private void ConsumedPurchase(GooglePurchase purchase)
    {
        if (m_androidKeysI.ContainsKey(purchase.productId))
        {
            string productIdentifier = m_androidKeysI[purchase.productId];

            // Check for donation purchases and add coins
            if (OnPurchaseAwarded != null)
            {
                OnPurchaseAwarded(productIdentifier);
            }

            // Match it up with our callback
            if (m_currentPurchaseData != null && m_currentPurchaseData.productKey == productIdentifier)
            {
                // Success!
                if (m_currentPurchaseData.successCallback != null)
                {
                    m_currentPurchaseData.successCallback(productIdentifier);
                }

                // Cleared so a later consumption cannot fire the same callback again.
                m_currentPurchaseData = null;
            }
        }
        else
        {
            Debug.LogError("Product Id not recognized in ConsumedPurchase() " + purchase.productId);
        }
    }

    private void ConsumeFailed(string error)
    {
        Debug.LogError("Consume product failed: " + error);
    }

    private void PurchaseSucceeded(GooglePurchase purchase)
    {
        ProcessPurchase(purchase);
    }

    /// <summary>
    /// The pending purchase fails whatever product was involved, and is cleared.
    /// </summary>
    private void PurchaseFailed(string error)
    {
        if (m_currentPurchaseData != null)
        {
            if (m_currentPurchaseData.failCallback != null)
            {
                m_currentPurchaseData.failCallback(error);
            }

            m_currentPurchaseData = null;
        }
    }
            
    /// <summary>
    /// Translates the Google ID to the game key, for example android_aa_coins1750 to aa_coins1750,
    /// and looks up the product data under that key. Unknown IDs and missing data are only logged.
    /// </summary>
    private void ProcessPurchase(GooglePurchase purchase)
    {
        // Check for key
        if (m_androidKeysI.ContainsKey(purchase.productId))
        {
            // Use lookup key because thats how we are storing data!
            string productKey = m_androidKeysI[purchase.productId];
            RealMoneyProduct realMoneyData = RealMoneyStore.Instance.GetProductData(productKey);

            if (realMoneyData != null)
            {
                if (!realMoneyData.consumable)
                {
                    // Any state other than Purchased is treated as a revocation.
                    if (purchase.purchaseState == GooglePurchase.GooglePurchaseState.Purchased)
                    {
                        if (OnPurchaseAwarded != null)
                        {
                            OnPurchaseAwarded(productKey);
                        }
                    }
                    else
                    {
                        if (OnPurchaseRevoked != null)
                        {
                            OnPurchaseRevoked(productKey);
                        }
                    }

                    // Check for current purchase flow and call success!
                    if (m_currentPurchaseData != null && m_currentPurchaseData.productKey == productKey)
                    {
                        // Success!
                        if (m_currentPurchaseData.successCallback != null)
                        {
                            // Called after the award or revoke event, for either outcome.
                            m_currentPurchaseData.successCallback(productKey);
                        }
                        
                        m_currentPurchaseData = null;
                    }
                }
                else
                {
                    // Coin donation, we have to consume it after all in the google world.
                    GoogleIAB.consumeProduct(purchase.productId);
                }
            }
            else
            {
                Debug.LogError("ProductData null in RealMoneyStore.");
            }
        }
        else
        {
            Debug.LogError("Product ID for purchase not recognized: " + purchase.ToString());
        }
    }

    /// <summary>
    /// Purchases are accepted only after billing was reported supported.
    /// </summary>
    public override void MakePurchase(RealMoneyPurchaseData purchaseData)
    {
        if (m_isSupported)
        {
            // Calls currentPurchaseData = purchaseData
            base.MakePurchase(purchaseData);

            // Look up ID for this company and make purchase
            if (purchaseData != null && m_androidKeys.ContainsKey(purchaseData.productKey))
            {
                // The Google ID is used here; the result returns through PurchaseSucceeded or
                // PurchaseFailed.
                GoogleIAB.purchaseProduct(m_androidKeys[purchaseData.productKey]);
            }
            else
            {
                purchaseData.failCallback("Product Identifier not recognized.");
            }
        }
        else
        {
            purchaseData.failCallback("Android Billing not supported.");
        }
    }

    /// <summary>
    /// Restores the purchases.
    /// </summary>
    /// <param name="successCallback">Success callback.</param>
    /// <param name="failureCallback">Failure callback.</param>
    public override void RestorePurchases(Action successCallback, Action<string> failureCallback)
    {
        // Re-querying inventory sends restored purchases back through QueryInventorySucceeded and
        // ProcessPurchase.
        if (m_isSupported)
        {
            GoogleIAB.queryInventory(m_skus);
            base.RestorePurchases(successCallback, failureCallback);
        }
        else
        {
            // Neither callback is invoked when billing is unsupported.
            Debug.LogWarning("Android Billing not supported.");
        }
    }
}
