/*
 * Turns this object's collider off when a freeze power starts and back on when it stops. It
 * listens from Awake until the object is destroyed, and the duration argument is not used.
 */
using UnityEngine;

public class DisableColliderOnFreeze : MonoBehaviour {
	
	// Use this for initialization
	void Awake () {
		FreezeBombActivator.OnPowerFreezeObjects += FreezeObject;
		FreezeBombActivator.OnPowerFreezeObjectsStop += ThawOut;
	}
	
	void OnDestroy()
	{
		FreezeBombActivator.OnPowerFreezeObjects -= FreezeObject;
		FreezeBombActivator.OnPowerFreezeObjectsStop -= ThawOut;
	}

	void FreezeObject(float duration)
	{
		gameObject.collider.enabled = false;
	}

	void ThawOut()
	{
		gameObject.collider.enabled = true;
	}
}
