using UnityEngine;

/// <summary>
/// This script will show a tutorial menu and wait for the player to take some
/// action to advance.
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public class InteractiveTutorialTrigger : MonoBehaviour {

	#region Member Variables

	[SerializeField]
	private InteractiveTutorialScreen[] m_uiPrefabs;
	[SerializeField]
	private BasePowerUpActivator m_successActivator;
	[SerializeField]
	private string m_playerPrefsKey = "it1";

	private int m_prefabIndex;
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

	void Awake()
	{
		// Tutorials already completed in an earlier session are switched off for good, using
		// PlayerPrefs.
		m_triggered = 1 == PlayerPrefs.GetInt(m_playerPrefsKey, 0);

		if (m_triggered)
		{
			gameObject.SetActive(false);
		}
	}

	void OnTriggerEnter(Collider col)
	{
		if (m_triggered)
		{
			return;
		}

		// The tutorial only starts when its success power-up could actually fire.
		if (m_successActivator == null || m_successActivator.CanActivate())
		{
			BasePlayerCharacter player = col.GetComponent<BasePlayerCharacter>();

			if (player != null)
			{
				// Saved before the screens are shown, so leaving partway still counts as seen.
				PlayerPrefs.SetInt(m_playerPrefsKey, 1);
				m_triggered = true;

				if (BaseGameManager.Instance != null)
				{
					ShowNextTutorial(0, true);
					// Screen 0 has just been shown, so the next correct action shows screen 1.
					m_prefabIndex++;
				}
			}
		}
	}

	#endregion

	#region Member Functions

	/// <summary>
	/// Hide the current screen and show the next if there are any left. Otherwise,
	/// fire the success power up.
	/// </summary>
	void CorrectActionTaken()
	{
		if (m_prefabIndex < m_uiPrefabs.Length)
		{
			ShowNextTutorial(m_prefabIndex, false);
			m_prefabIndex++;
		}
		else if (m_successActivator != null)
		{
			/// If we've shown all the tutorials, show the success activator and exit.
			BasePowerUpActivator succActivator = Instantiate(m_successActivator) as BasePowerUpActivator;

			if (succActivator != null)
			{
				succActivator.TryActivate();
			}
		}
	}

	void ShowNextTutorial(int index, bool bringInImmediate)
	{
		// Indexes past the end are ignored, and so is an empty array.
		if (m_uiPrefabs == null || index >= m_uiPrefabs.Length)
		{
			return;
		}

		InteractiveTutorialScreen uiPrefab = m_uiPrefabs[index];
		
		if (uiPrefab == null)
		{
			Debug.LogError("Missing reference to interactive tutorial screen on ShowInteractiveTutorialTrigger.");
			return;
		}

		GameObject screenObject = BaseGameManager.Instance.ShowUIPrefab(uiPrefab.gameObject, false, bringInImmediate);

		if (screenObject != null)
		{
			InteractiveTutorialScreen screen = screenObject.GetComponent<InteractiveTutorialScreen>();
			
			if (screen != null)
			{
				screen.SetCorrectActionDelegate(CorrectActionTaken);
			}
			else
			{
				Debug.LogError("Spawned interactive tutorial screen gameobject is missing the interactivetutorialscreen script.");
			}
		}
	}

	#endregion
}
