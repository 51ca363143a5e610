/*
 * A mine that spins while the player is in its warning zone or after it has been set off. When the
 * player enters the attack zone it drops once toward them. When it hurts the player it explodes
 * into a pooled effect. Freeze events pause the spin and block activation. Reset restores the
 * unexploded state so the spawnable can be reused.
 */
using System.Collections;
using UnityEngine;

public class FallingObstacle : WaitForSignalSpawnable
{
	const float kWarningSpinSpeed = 50.0f;
	[SerializeField] private EventTrigger m_playerWarningTrigger;
	[SerializeField] private EventTrigger m_playerAttackTrigger;
	[SerializeField] private GameObject m_mineModel;
	[SerializeField] private GameObject m_explosionFXPrefab;
	bool m_warning = false;
	bool m_activated = false;
	bool m_exploded = false;
	bool m_frozen = false;
	EnemyInfo m_enemyInfo;
	/// <summary>
	/// These move arguments are shared by every drop. A y set by a close player is kept for later
	/// drops because Reset does not clear it.
	/// </summary>
	Hashtable m_tweenArgs = iTween.Hash("speed", 6.0f, "easetype", iTween.EaseType.easeOutBack);

	// Use this for initialization
	protected override void Awake()
	{
		base.Awake();
		if(m_playerWarningTrigger == null)
		{
			Debug.LogError("Falling Mine missing reference to player warning event trigger.");
		}
		else
		{
			m_playerWarningTrigger.AddCallback(PlayerEnteredWarningZone);
			m_playerWarningTrigger.AddExitCallback(PlayerExitedWarningZone);
		}
		if(m_playerAttackTrigger == null)
		{
			Debug.LogError("Falling Mine missing reference to player attack event trigger.");
		}
		else
		{
			m_playerAttackTrigger.AddCallback(PlayerEnteredAttackZone);
		}
		
		m_enemyInfo = GetComponent<EnemyInfo>();
		if(m_enemyInfo != null)
		{
			m_enemyInfo.AddHurtPlayerDelegate(PlayerHitThis);
		}

		// The events are static, so OnDestroy removes these handlers again.
		FreezeBombActivator.OnPowerFreezeObjects += OnFreeze;
		FreezeBombActivator.OnPowerFreezeObjectsStop += OnThaw;
	}

	void OnDestroy()
	{
		FreezeBombActivator.OnPowerFreezeObjects -= OnFreeze;
		FreezeBombActivator.OnPowerFreezeObjectsStop -= OnThaw;
	}

	void Update()
	{
		if(m_activated || m_warning)
		{
			if(!m_frozen)
			{
				m_mineModel.transform.RotateAround(Vector3.up, kWarningSpinSpeed * Time.deltaTime);
			}
		}
	}

	void OnFreeze(float time)
	{
		m_frozen = true;
	}

	void OnThaw()
	{
		m_frozen = false;
	}

	void PlayerEnteredWarningZone(GameObject playerGO)
	{
		if(!m_warning)
		{
			m_warning = true;
		}
	}
	void PlayerExitedWarningZone(GameObject playerGO)
	{
		if(m_warning)
		{
			m_warning = false;
		}
	}
	void PlayerEnteredAttackZone(GameObject playerGO)
	{
		// A frozen mine ignores the attack zone, and m_activated limits it to one drop until
		// Reset.
		if(!m_activated && !m_frozen)
		{
			m_activated = true;
			float distanceToPlayer = playerGO.transform.position.y - transform.position.y;
			// Only a player 0 to 5 units below changes the drop; a player 4 below gives y -5.
			if(distanceToPlayer < 0f && distanceToPlayer > -5.0f)
			{
				m_tweenArgs["y"] = distanceToPlayer * 1.25f;		//Move a bit lower than the player when they're close
			}
			iTween.MoveBy(gameObject, m_tweenArgs);
		}
	}

	void PlayerHitThis(BasePlayerCharacter player)
	{
		if(!m_exploded)
		{
			m_warning = false;
			m_exploded = true;
			// The model and collider are hidden rather than destroyed so that Reset can restore
			// them, and stopping the tween halts any drop in progress.
			m_mineModel.SetActive(false);
			collider.enabled = false;
			GameObject fx = CFX_SpawnSystem.GetNextObject(m_explosionFXPrefab, true);
			fx.transform.position = transform.position;
			iTween.Stop(gameObject);
		}
	}

	public override void PlayerEnteredZone()
	{

	}

	public override void Reset()
	{
		m_warning = false;
		m_exploded = false;
		m_mineModel.SetActive(true);
		collider.enabled = true;
		m_activated = false;
		iTween.Stop(gameObject);
		base.Reset();
	}
}
