/*
 * Once the player enters its zone, this obstacle waits an optional delay and then slides each
 * frame by m_moveDir per second (by default 2 units along local -x). It stops when reset or
 * killed. Freeze-bomb events pause the motion without ending the coroutine.
 */
using System.Collections;
using UnityEngine;

public class MoveHorizontally : WaitForSignalSpawnable
{
	/// <summary>
	/// The coroutine is started and stopped by name, so Reset and OnDeath can stop the one that
	/// PlayerEnteredZone started.
	/// </summary>
	private const string kMoveCoroutineName = "Move";

	public float m_initialDelay = 0;
	public Vector3 m_moveDir = -Vector3.right * 2;

	private bool isFrozen;

	protected override void Awake()
	{
		base.Awake();

		RiverEnemyAttackable attackable = GetComponent<RiverEnemyAttackable>();
		if( attackable != null )
		{
			attackable.AddDeathDelegate( OnDeath );
		}
	}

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

	IEnumerator Move()
	{
		if( m_initialDelay > 0 )
		{
			yield return new WaitForSeconds( m_initialDelay );
		}
		while( true )
		{
			// Because it yields first, movement begins the frame after the delay. While frozen,
			// the loop keeps running but skips the translation.
			yield return null;
			if( !isFrozen ){
				transform.Translate( m_moveDir * Time.deltaTime );
			}
		}
	}

	public override void Reset()
	{
		StopCoroutine( kMoveCoroutineName );
		base.Reset();
	}

	#region WaitForSignalSpawnable implementation

	public override void PlayerEnteredZone()
	{
		StartCoroutine( kMoveCoroutineName );
	}

	#endregion

	private void OnDeath()
	{
		StopCoroutine( kMoveCoroutineName );
	}

	private void FreezeObject( float duration )
	{
		isFrozen = true;
	}
	
	private void ThawOut()
	{
		isFrozen = false;
	}

}
