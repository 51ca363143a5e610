/*
 * Grants seven seconds of invincibility: start listeners receive the duration, and after the
 * coroutine's wait the stop event fires and the object destroys itself, freeing the base's active
 * slot.
 */
using UnityEngine;
using System.Collections;

public class InvincibilityActivator : BasePowerUpActivator
{
    private const float kPowerInvincibleTime = 7;

    public static System.Action<float> OnInvincibilityStart;
    public static System.Action OnInvincibilityStop;

    protected override void Activate()
    {
        base.Activate();

        // Notify powerup has been started.
        if (OnInvincibilityStart != null)
        {
            OnInvincibilityStart(kPowerInvincibleTime);
        }

        StartCoroutine (Invincibility ());
    }

    private IEnumerator Invincibility()
    {
        // Destroying the object before seven seconds pass stops this coroutine, and the stop event
        // is then not raised.
        yield return new WaitForSeconds(kPowerInvincibleTime);

        // Notify powerup has stopped.
        if (OnInvincibilityStop != null)
        {
            OnInvincibilityStop ();
        }

        Destroy (gameObject);
    }
}
