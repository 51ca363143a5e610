/*
 * The bubble rises 2 units per second each frame unless a freeze bomb is active, and destroys
 * itself once it goes above a height of 11.
 */
using UnityEngine;

public class PoisonBubble : MonoBehaviour
{
	private const float kRiseSpeed = 2;
	private const float kMaxY = 11;

	private bool m_isFrozen;

	private void Awake()
	{
		// These handlers stay subscribed for the bubble's whole lifetime, not just while it is
		// enabled, and are removed in OnDestroy.
		FreezeBombActivator.OnPowerFreezeObjects += Freeze;
		FreezeBombActivator.OnPowerFreezeObjectsStop += Thaw;

	}

	private void OnDestroy()
	{
		FreezeBombActivator.OnPowerFreezeObjects -= Freeze;
		FreezeBombActivator.OnPowerFreezeObjectsStop -= Thaw;

	}

	void Update()
	{
		if(!m_isFrozen){
			transform.Translate( kRiseSpeed * Time.deltaTime * Vector3.up );
			if( transform.position.y > kMaxY )
			{
				Destroy( gameObject );
			}
		}
	}

	void Freeze( float duration )
	{
		m_isFrozen = true;
	}

	void Thaw()
	{
		m_isFrozen = false;
	}
}
