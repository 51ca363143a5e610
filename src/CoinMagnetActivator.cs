/*
 * Grants a ten-second coin magnet: listeners of OnCoinMagnetStart receive the duration in seconds,
 * and after the coroutine's wait OnCoinMagnetStop fires and the object destroys itself, clearing
 * the base's active slot.
 */
using UnityEngine;
using System.Collections;

public class CoinMagnetActivator : BasePowerUpActivator
{
    private const float kPowerMagnetTime = 10;

    public static System.Action<float> OnCoinMagnetStart;
    public static System.Action OnCoinMagnetStop;

    protected override void Activate()
    {
        base.Activate();

        // Notify powerup has been activated
        if (OnCoinMagnetStart != null)
        {
            OnCoinMagnetStart(kPowerMagnetTime);
        }

        StartCoroutine (CoinMagnet ());
    }

    private IEnumerator CoinMagnet()
    {
        // If the object is destroyed before this wait ends, the coroutine stops and no stop event
        // fires.
        yield return new WaitForSeconds(kPowerMagnetTime);

        //  Notify powerup has run out
        if (OnCoinMagnetStop != null)
        {
            OnCoinMagnetStop ();
        }

        Destroy (gameObject);
    }
}
