/*
 * Forwards trigger enter and exit events to subscribed callbacks, passing the collider's
 * GameObject. With m_restrictToPlayer on, only colliders that carry BasePlayerCharacter pass.
 * Callbacks are multicast, so adding the same method twice calls it twice per event.
 */
using UnityEngine;

/// <summary>
/// Represents a Trigger that will call the delegate each time
/// a character object enters the volume.
/// </summary>
public class EventTrigger : MonoBehaviour 
{
	private System.Action<GameObject> m_onTriggerDelegate;
	private System.Action<GameObject> m_onTriggerExitDelegate;
	
	[SerializeField] private bool m_restrictToPlayer = true;
		
	void OnDrawGizmos()
	{
		Gizmos.color = Color.green;
		BoxCollider boxCol = collider as BoxCollider;
		if (boxCol != null)
		{
			// Adds the collider center, so an offset box is drawn where it actually is.
			Gizmos.DrawWireCube (transform.position + boxCol.center, boxCol.size);
		}
	}	
	
	void OnDestroy()
	{
		// Clearing both delegates drops the references to subscribers once this trigger is
		// destroyed.
		m_onTriggerDelegate = null;	
		m_onTriggerExitDelegate = null;
	}
	
	void OnTriggerEnter(Collider col)
	{
		if (!m_restrictToPlayer || (m_restrictToPlayer && col.GetComponent<BasePlayerCharacter>() != null))
		{
			if (m_onTriggerDelegate != null)
			{
				m_onTriggerDelegate(col.gameObject);
			}
		}
	}
	void OnTriggerExit(Collider col)
	{
		if (!m_restrictToPlayer || (m_restrictToPlayer && col.GetComponent<BasePlayerCharacter>() != null))
		{
			if (m_onTriggerExitDelegate != null)
			{
				m_onTriggerExitDelegate(col.gameObject);
			}
		}
	}
	
	public void AddCallback(System.Action<GameObject> callback)
	{
		m_onTriggerDelegate += callback;
	}
	public void AddExitCallback(System.Action<GameObject> callback)
	{
		m_onTriggerExitDelegate += callback;
	}
}
