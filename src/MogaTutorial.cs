/*
 * Shows a tutorial image loaded from Resources, once per texture key, when MogaInput reports a
 * connected controller. The check runs at Start and on each pause or resume. Seen keys live in a
 * static table, so all instances share the record, and it lasts until the app process ends.
 */
using UnityEngine;
using System.Collections;

public class MogaTutorial : MonoBehaviour 
{
    [SerializeField] private string m_textureResourceKey;

    private static Hashtable m_seenTutorials = new Hashtable(3);

	private void Start()
	{
        if (m_seenTutorials == null)
        {
            m_seenTutorials = new Hashtable(3);
        }

		ShowIfNotShown();
	}
	
	private void OnApplicationPause(bool paused)
	{
		ShowIfNotShown();
	}
	
	private void ShowIfNotShown()
	{
        print("Showing controller: hasseen-" + HasSeenThis() + " controller connected: " + (MogaInput.GetControllerState() == MogaInput.MogaControllerState.Connected));
        if (!HasSeenThis() && MogaInput.GetControllerState() == MogaInput.MogaControllerState.Connected)
		{
            Texture2D tex = Resources.Load(m_textureResourceKey) as Texture2D;
            if (tex != null)
            {
                if (BaseGameManager.Instance != null)
                {
                    BaseGameManager.Instance.ShowImage(tex);
                }
            }
            else
            {
                Debug.LogError("Resources folder missing Moga Tutorial texture at " + m_textureResourceKey);
            }

            // The key is marked seen even when the texture failed to load or no BaseGameManager
            // exists, so a failed attempt is not retried.
            m_seenTutorials[m_textureResourceKey] = true;
		}
	}

    private bool HasSeenThis()
    {
        // A key that is missing counts as not seen.
        return m_seenTutorials.ContainsKey(m_textureResourceKey) && (bool)m_seenTutorials[m_textureResourceKey];
    }
}
