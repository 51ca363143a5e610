/*
 * Grants a ten-second coin doubler: Activate raises OnCoinDoublerStart and starts a coroutine that
 * waits kPowerCoinDoubleTime, raises OnCoinDoublerStop, then destroys the object so the base's
 * active slot for this type is freed.
 */
using UnityEngine;
using System.Collections;

public class CoinDoubleActivator : BasePowerUpActivator
{
    /// <summary>
    /// Public, unlike the other activators' durations, so code outside this class can read the
    /// doubler's length.
    /// </summary>
    public const float kPowerCoinDoubleTime = 10;

    public static System.Action OnCoinDoublerStart;
    public static System.Action OnCoinDoublerStop;

    protected override void Activate()
    {
        base.Activate();

        // Notify powerup has been activated
        if (OnCoinDoublerStart != null)
        {
            OnCoinDoublerStart ();
        }

        StartCoroutine (CoinDoublerDuration ());
    }

    private IEnumerator CoinDoublerDuration()
    {
        yield return new WaitForSeconds(kPowerCoinDoubleTime);

        //  Notify powerup has run out
        if (OnCoinDoublerStop != null)
        {
            OnCoinDoublerStop ();
        }

        Destroy (gameObject);
    }
}
