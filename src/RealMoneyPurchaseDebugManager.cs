using UnityEngine;
using P31;

/// <summary>
/// Debug manager for purchases. This way in the editor you don't need to goto android or ios
/// in order to perfom a manual purchase.
/// </summary>
public class RealMoneyPurchaseDebugManager : RealMoneyPurchaseManager
{
    /// <summary>
    /// Connects 3 s after Awake, and every purchase succeeds 2 s after MakePurchase.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        Debug.Log("Auto connecting to store in 3 seconds...");
        // Invoke looks methods up by name, so renaming PurchaseDataReceived or PurchaseSuccessful
        // silently stops these calls.
        Invoke("PurchaseDataReceived", 3.0f);
    }

    public override void MakePurchase(RealMoneyPurchaseData purchaseData)
    {
        base.MakePurchase(purchaseData);

        // Two purchases within 2 s leave the second pending. The first Invoke completes it and
        // clears the slot, and the second Invoke then hits the null check.
        Debug.Log("Auto succeeding purchase for Debug in 2 seconds...");

        // Give delay so we can see coins counting up from purchase
        Invoke("PurchaseSuccessful", 2.0f);
    }

    private void PurchaseDataReceived()
    {
        ConnectionSuccess();
    }

    // Called by Invoke and purchasedelayed for debugging 
    private void PurchaseSuccessful()
    {
        Debug.Log("PURCHASE SUCCESSFUL!");
        if (m_currentPurchaseData == null)
        {
            return;
        }
        
        if (OnPurchaseAwarded != null)
        {
            OnPurchaseAwarded(m_currentPurchaseData.productKey);
        }
        
        if (m_currentPurchaseData != null && m_currentPurchaseData.successCallback != null)
        {
            m_currentPurchaseData.successCallback(m_currentPurchaseData.productKey);
        }

        m_currentPurchaseData = null;
    }
}
