/*
 * Stops a character's legacy Animation while a freeze bomb is active and plays it again when the
 * freeze ends. It listens for these events only while the component is enabled.
 */
using UnityEngine;

public class FreezeAnimation : MonoBehaviour
{
	[SerializeField]
	private Animation characterAnimation;

	private void OnEnable()
	{
		FreezeBombActivator.OnPowerFreezeObjects += FreezeObject;
		FreezeBombActivator.OnPowerFreezeObjectsStop += ThawOut;
	}

	private void OnDisable()
	{
		FreezeBombActivator.OnPowerFreezeObjects -= FreezeObject;
		FreezeBombActivator.OnPowerFreezeObjectsStop -= ThawOut;
	}

	private void FreezeObject(float duration)
	{
		if (characterAnimation != null)
		{
			characterAnimation.Stop();
		}
		else
		{
			Debug.LogWarning("Animation not assigned to this FreezeAnimation Script. " + gameObject.name);
		}
	}

	/// <summary>
	/// Play() with no clip name restarts the component's default animation.
	/// </summary>
	private void ThawOut()
	{
		if (characterAnimation != null)
		{
			characterAnimation.Play();
		}
	}
}
