/*
 * When a JackMountain that is not under hurt invincibility touches the weak-spot trigger, it
 * bounces, gains kCoinWorth coin, and the enemy is destroyed.
 */
using UnityEngine;

public class Enemy : MonoBehaviour 
{
	private const int kCoinWorth = 1;
	
	[SerializeField] private EventTrigger m_weakSpotTrigger;
		
	void Awake()
	{
		if (m_weakSpotTrigger == null)
		{
			Debug.LogError("Missing reference to Weak Spot Event Trigger on this enemy.");
		}
		else
		{
			m_weakSpotTrigger.AddCallback(PlayerHitWeakSpot);
		}
	}
	
	private void PlayerHitWeakSpot(GameObject playerObj)
	{
		JackMountain jack = playerObj.GetComponent<JackMountain>();
		// Hits during invincibility are ignored and leave the enemy alive.
		if (jack != null && !jack.IsOnHurtInvincibility)
		{
			jack.Bounce();
			BaseGameManager.Instance.AddCoins(kCoinWorth);
			Destroy(gameObject);
		}
	}
}
