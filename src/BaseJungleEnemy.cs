/*
 * Base for jungle enemies. Awake subscribes OnRespawn to the game manager's respawn event and
 * registers OnHurtPlayer with the EnemyInfo on the same object. A hit disables the collider, and a
 * respawn moves the enemy back to the position recorded in Start and re-enables the collider.
 */
using UnityEngine;

public class BaseJungleEnemy : MonoBehaviour
{
	Vector3 m_initialPosition;

	protected virtual void Awake()
	{
		BaseGameManager.OnRespawn += OnRespawn;
	
		EnemyInfo enemyInfo = GetComponent<EnemyInfo>();

		if (enemyInfo != null)
		{
			enemyInfo.AddHurtPlayerDelegate(OnHurtPlayer);
		}
		else
		{
			Debug.LogError(gameObject.name + "Gorilla missing enemyInfo Script.");
		}
	}
	
	protected virtual void Start()
	{
		m_initialPosition = transform.position;
	}

	/// <summary>
	/// The respawn event is static, so without this a destroyed enemy would still be called.
	/// </summary>
	protected virtual void OnDestroy()
	{
		BaseGameManager.OnRespawn -= OnRespawn;
	}

	protected virtual void OnHurtPlayer(BasePlayerCharacter player)
	{
		collider.enabled = false;
	}
	
	protected virtual void OnRespawn(Vector3 position)
	{
		transform.position = m_initialPosition;
		collider.enabled = true;
	}
}
