/*
 * Hurts a player whose collider enters this trigger and then calls every registered hurt-player
 * delegate. When onlyAttackOnce is true, only the first hit counts until the next respawn event
 * clears hasDoneDamage. When it is false, every entry hurts.
 */
using UnityEngine;

public class EnemyInfo : MonoBehaviour {
	
	bool hasDoneDamage = false;
	public bool onlyAttackOnce = true;
	public int damage = 1;

	private System.Action<BasePlayerCharacter> m_onHurtPlayer;

	void Awake()
	{
		BaseGameManager.OnRespawn += Respawn;
	}

	void OnTriggerEnter(Collider col)
	{
		BasePlayerCharacter player = col.GetComponent<BasePlayerCharacter>();

		if (player != null)
		{
			if (!onlyAttackOnce || !hasDoneDamage)
			{
	 			player.Hurt(damage);
				hasDoneDamage = true;

				if (m_onHurtPlayer != null)
				{
					m_onHurtPlayer(player);
				}
			}
		}
	}

	public void AddHurtPlayerDelegate(System.Action<BasePlayerCharacter> del)
	{
		// Uses +=, so several delegates can be attached and all are called on each hit.
		m_onHurtPlayer += del;
	}

	void Respawn(Vector3 position)
	{
		hasDoneDamage = false;
	}

	void OnDestroy()
	{
		BaseGameManager.OnRespawn -= Respawn;
		m_onHurtPlayer = null;
	}
}
