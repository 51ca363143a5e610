/*
 * Shows its texture through the game manager the first time a player collider enters the box. The
 * in-memory flag blocks later entries for the life of this component.
 */
using UnityEngine;

/// <summary>
/// Basic implementation for showing a static image on the screen.
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public class TutorialImageTrigger : MonoBehaviour {

	#region Member Variables

	[SerializeField]
	private Texture2D m_image;
	private bool m_triggered;

	#endregion

	#region Unity Callbacks

	/// <summary>
	/// The wire box uses the collider's center and size without the transform's scale or rotation.
	/// </summary>
	void OnDrawGizmos()
	{
		BoxCollider boxCollider = GetComponent<BoxCollider>();
		
		if (boxCollider != null)
		{
			Gizmos.color = Color.yellow;
			Gizmos.DrawWireCube(transform.position + boxCollider.center, boxCollider.size);
		}
	}

	void OnTriggerEnter(Collider col)
	{
		if (m_triggered)
		{
			return;
		}

		BasePlayerCharacter player = col.GetComponent<BasePlayerCharacter>();
		
		if (player != null)
		{
			m_triggered = true;
			BaseGameManager.Instance.ShowImage(m_image);
		}
	}
	
	#endregion
}
