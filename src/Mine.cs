/*
 * A mine that explodes once when its enemy info reports that it hurt a player. The explosion
 * switches off the model and the enemy info, and spawns an explosion effect at the mine's
 * position. A detection trigger records a nearby river character, and the global respawn event
 * rearms the mine.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(EnemyInfo))]
public class Mine : MonoBehaviour
{
	[SerializeField] private EventTrigger m_playerDetectionTrigger;
	[SerializeField] private GameObject m_mineModel;
	[SerializeField] private GameObject m_explosionFXPrefab;

	/// <summary>
	/// Every handler checks this flag, so a spent mine ignores detection and further hits until
	/// OnRespawn clears it.
	/// </summary>
	private bool m_exploded = false;

	private RiverCharacter m_riverCharacter;
	private EnemyInfo m_enemyInfo;

	void Awake()
	{
		BaseGameManager.OnRespawn += OnRespawn;

		if( m_playerDetectionTrigger == null )
		{
			Debug.LogError( "Missing reference to player detection trigger." );
		}
		else
		{
			m_playerDetectionTrigger.AddCallback( DetectPlayer );
			m_playerDetectionTrigger.AddExitCallback( DetectPlayerEnd );
		}

		m_enemyInfo = GetComponent<EnemyInfo>();
		if( m_enemyInfo != null )
		{
			m_enemyInfo.AddHurtPlayerDelegate( PlayerHitThis );
		}
	}

	void OnDestroy()
	{
		// Unsubscribing here matters because the respawn event is static and would otherwise keep
		// calling into a destroyed mine.
		BaseGameManager.OnRespawn -= OnRespawn;
	}

	private void OnRespawn( Vector3 playerPos )
	{
		m_exploded = false;
		m_mineModel.SetActive( true );
		m_enemyInfo.enabled = true;
	}

	private void DetectPlayer( GameObject player )
	{
		if( m_exploded )
		{
			return;
		}

		m_riverCharacter = player.GetComponent<RiverCharacter>();
		if( m_riverCharacter != null )
		{
			StartCoroutine( TrackPlayer() );
		}
	}

	private void DetectPlayerEnd( GameObject player )
	{
		if( m_exploded )
		{
			return;
		}

		RiverCharacter rc = player.GetComponent<RiverCharacter>();
		if( rc != null )
		{
			m_riverCharacter = null;
		}
	}

	private void PlayerHitThis( BasePlayerCharacter player )
	{
		if( m_exploded )
		{
			return;
		}

		m_exploded = true;
		m_mineModel.SetActive( false );
		m_enemyInfo.enabled = false;

		// The pooled effect is moved to the mine's position so it plays where the mine was.
		GameObject explosion = CFX_SpawnSystem.GetNextObject( m_explosionFXPrefab, true );
		explosion.transform.position = transform.position;
	}

	IEnumerator TrackPlayer()
	{
		while( m_riverCharacter != null )
		{
			yield return 0;
		}
	}
}
