/*
 * Grants a consumable coin pack by adding the serialized coin amount, plays an optional sound,
 * then lets the base destroy the handler.
 */
using UnityEngine;

public class CoinPurchaseActivator : BaseRealMoneyPurchaseActivator
{
    [SerializeField]
    private int m_numCoins;

    [SerializeField]
    private AudioClip m_activationSound;

    public override void Activate(RealMoneyProduct data)
    {
        CurrencyManager.AddCoins(m_numCoins);

        // Play clip
        if (m_activationSound != null)
        {
            AudioSource.PlayClipAtPoint(m_activationSound, Vector3.zero);
        }

        base.Activate(data);
    }

    /// <summary>
    /// Undoing takes no coins back; it only lets the base destroy the handler.
    /// </summary>
    public override void Deactivate(RealMoneyProduct data)
    {
        base.Deactivate(data);
    }
}
