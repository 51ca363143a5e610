/*
 * On the first entry by a player, plays the optional clip and asks the game manager to show the
 * text. The flag blocks later entries for the life of this component.
 */
using UnityEngine;

/// <summary>
/// Shows some generic tutorial text when the player collides with
/// the BoxCollider on the script.
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public class TutorialTrigger : MonoBehaviour {

	#region Member Variables

	[SerializeField]
	private string m_tutorialText;
	[SerializeField]
	private AudioClip m_audioClip;

	/// <summary>
	/// Held only in memory, unlike a PlayerPrefs flag, so a fresh instance triggers again.
	/// </summary>
	private bool m_triggered;

	#endregion

	#region Unity Callbacks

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

			if (m_audioClip != null)
			{
				// The clip plays at the trigger's position, not the player's.
				AudioSource.PlayClipAtPoint(m_audioClip, transform.position);
			}

			BaseGameManager.Instance.ShowTutorial(m_tutorialText);
		}
	}
	#endregion
}
