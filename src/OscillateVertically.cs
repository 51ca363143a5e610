/*
 * After the zone signal and an initial delay, the object moves between m_maxY and m_minY forever.
 * It pauses m_pauseTime at each end and takes m_moveTime for each leg. Start places it at m_maxY
 * first, which matches where the first leg begins. Reset and death stop all coroutines, and freeze
 * events hold the object in place.
 */
using System.Collections;
using UnityEngine;

public class OscillateVertically : WaitForSignalSpawnable
{
	public float m_initialDelay = 0;

	// Some predefined oscillation parameters.
	public float m_pauseTime = 0.4f;
	public float m_maxY = 6;
	public float m_minY = -3;
	public float m_moveTime = 2;

	private bool m_isFrozen;

	protected override void Awake()
	{
		base.Awake();

		RiverEnemyAttackable attackable = GetComponent<RiverEnemyAttackable>();
		if( attackable != null )
		{
			attackable.AddDeathDelegate( OnDeath );
		}
	}

	protected override void Start()
	{
		Vector3 newPos = transform.position;
		newPos.y = m_maxY;
		transform.position = newPos;
		base.Start();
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
	
	IEnumerator Oscillate()
	{
		yield return new WaitForSeconds( m_initialDelay );
		while( true )
		{
			yield return new WaitForSeconds( m_pauseTime );
			yield return StartCoroutine( Move( m_maxY, m_minY ) );
			yield return new WaitForSeconds( m_pauseTime );
			yield return StartCoroutine( Move( m_minY, m_maxY ) );
		}
	}

	IEnumerator Move( float start, float end )
	{
		float startTime = Time.time;
		float timeMoved = 0;
		while( timeMoved < m_moveTime )
		{
			yield return null;
			if(!m_isFrozen){
				timeMoved = Time.time - startTime;
			}
			else
			{
				// While frozen, startTime moves forward by each frozen frame, so the elapsed time
				// stays the same and the leg resumes where it stopped. For example, if it is
				// frozen for 1 s halfway through a 2 s leg, it still has 1 s left after thawing.
				startTime += Time.deltaTime;
			}
			Vector3 pos = transform.position;
			pos.y = Mathf.Lerp( start, end, timeMoved / m_moveTime );
			transform.position = pos;
		}
	}

	#region WaitForSignalSpawnable implementation

	public override void Reset()
	{
		StopAllCoroutines();
		base.Reset();
	}

	public override void PlayerEnteredZone()
	{
		StartCoroutine( Oscillate() );
	}

	#endregion

	private void OnDeath()
	{
		StopAllCoroutines();
	}

	private void FreezeObject( float duration )
	{
		m_isFrozen = true;
	}
	
	private void ThawOut()
	{
		m_isFrozen = false;
	}
}
