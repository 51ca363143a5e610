using UnityEngine;

/// <summary>
/// Remembers which non-consumable products (e.g. remove ads) were bought, by product id, in
/// PlayerPrefs.
/// </summary>
public static class NonConsumablePurchaseManager
{
    private const string kPurchasedKeyPrefix = "ncp_";

    public static void Purchase(string productId)
    {
        PlayerPrefs.SetInt(GetPurchasedKey(productId), 1);
    }

    /// <summary>
    /// Used when the store revokes a purchase (refund); the product reads as not bought again.
    /// </summary>
    public static void CancelPurchase(string productId)
    {
        PlayerPrefs.SetInt(GetPurchasedKey(productId), 0);
    }

    public static bool GetPurchased(string productId)
    {
        return PlayerPrefs.GetInt(GetPurchasedKey(productId), 0) == 1;
    }

    private static string GetPurchasedKey(string productId)
    {
        // e.g. "ncp_com.game.removeads"
        return kPurchasedKeyPrefix + productId;
    }
}
