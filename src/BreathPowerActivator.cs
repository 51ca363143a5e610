/*
 * Grants a ten-second breath power: Activate plays the base clip, raises OnBreathPowerStart and
 * starts a coroutine that waits, raises OnBreathPowerStop and destroys the object, which frees the
 * base's active slot for this type.
 */
using UnityEngine;
using System.Collections;

public class BreathPowerActivator : BasePowerUpActivator
{
    private const float kBreathPowerTime = 10;

    public static System.Action OnBreathPowerStart;
    public static System.Action OnBreathPowerStop;

    protected override void Activate()
    {
        base.Activate();

        // Notify start
        if (OnBreathPowerStart != null)
        {
            OnBreathPowerStart();
        }

        StartCoroutine(BreathPower());
    }

    private IEnumerator BreathPower()
    {
        // Destroying the object before the wait ends stops this coroutine, so the stop event is
        // then not raised.
        yield return new WaitForSeconds(kBreathPowerTime);

        // Notify stop
        if (OnBreathPowerStop != null)
        {
            OnBreathPowerStop();
        }

        // Self distruct
        Destroy(gameObject);
    }
}
