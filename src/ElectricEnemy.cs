/*
 * Registers with the enemy info so that hurting the player also deals electrical damage.
 */
using UnityEngine;

public class ElectricEnemy : MonoBehaviour
{
	[SerializeField] private EnemyInfo m_enemyInfo;

	// Use this for initialization
	void Awake()
	{
		if(m_enemyInfo != null)
		{
			m_enemyInfo.AddHurtPlayerDelegate(PlayerHurt);
		}
	}

	void PlayerHurt(BasePlayerCharacter player)
	{
		player.ElectricalDamage();
	}
}
