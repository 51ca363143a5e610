/*
 * Pauses this object's iTween animations while a freeze power is active. It listens to
 * FreezeBombActivator only while enabled, ignores the freeze duration, and resumes when the stop
 * event fires.
 */
using UnityEngine;

public class iTweenFreeze : MonoBehaviour {


    void OnEnable()
    {
        FreezeBombActivator.OnPowerFreezeObjects += FreezeObject;
        FreezeBombActivator.OnPowerFreezeObjectsStop += ThawOut;
    }

    void OnDisable()
    {
        FreezeBombActivator.OnPowerFreezeObjects -= FreezeObject;
        FreezeBombActivator.OnPowerFreezeObjectsStop -= ThawOut;
    }

    void FreezeObject(float duration)
    {
        iTween.Pause(gameObject);
    }

    void ThawOut()
    {
        iTween.Resume(gameObject);
    }
}
