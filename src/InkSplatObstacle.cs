/*
 * Hides the ink splat and disables its collider when a player character touches it, reporting the
 * hit to the river game manager; Reset shows it again.
 */
using UnityEngine;

public class InkSplatObstacle : WaitForSignalSpawnable
{
	[SerializeField] private GameObject m_model;

	public override void Reset()
	{
		base.Reset();
		if( m_model != null )
		{
			m_model.SetActive( true );
		}
		if( collider != null )
		{
			collider.enabled = true;
		}
	}

	/// <summary>
	/// Left empty because the splat reacts through its trigger, not the zone signal.
	/// </summary>
	public override void PlayerEnteredZone()
	{
	}

	void OnTriggerEnter( Collider col )
	{
		BasePlayerCharacter player = col.gameObject.GetComponent<BasePlayerCharacter>();
		if( player != null )
		{
			RiverGameManager riverGameManager = BaseGameManager.Instance as RiverGameManager;
			riverGameManager.PlayerHitInk();
			if( m_model != null )
			{
				m_model.SetActive( false );
			}
			if( collider != null )
			{
				collider.enabled = false;
			}
		}
	}
}
