/*
 * Wires the settings panel's controls in Awake and logs an error for each unassigned one. The
 * sound toggle starts at the current audio state and sets audio when changed. Restore purchases
 * asks RealMoneyPurchaseManager, passing success and failure callbacks. The Facebook button logs
 * out, and Done pops this panel through MenuTransitionController. The notification toggle and both
 * restore callbacks only write to the log.
 */
using UnityEngine;

public class OptionsMenu : MonoBehaviour {

	[SerializeField] private ToggleButton m_soundToggleButton;
    [SerializeField] private ToggleButton m_notificationToggleButton;
	[SerializeField] private UIButtonDelegate m_restorePurchasesButton;
    [SerializeField] private UIButtonDelegate m_facebookLogoutButton;
	[SerializeField] private UIButtonDelegate m_doneButton;
	
	private void Awake()
	{
		if (m_soundToggleButton == null)
		{
			Debug.LogError("Missing reference to sound toggle button in OptionsMenu.");
		}
		else
		{
			// The starting state comes from AudioController, so the toggle matches current audio
			// before any change delegate is attached.
			m_soundToggleButton.SetActiveState(AudioController.Instance.IsAudioOn());
			m_soundToggleButton.SetStateChangeDelegate(SoundToggled);
		}

        if (m_notificationToggleButton == null)
        {
            Debug.LogError("Missing reference to notificationToggle button in OptionsMenu.");
        }
        else
        {
            m_notificationToggleButton.SetStateChangeDelegate(NotificationsToggled);
        }

		if (m_restorePurchasesButton == null)
		{
			Debug.LogError("Missing reference to restore purchase button in OptionsMenu.");
		}
		else
		{
			m_restorePurchasesButton.SetCallbackDelegate(RestoreButtonPressed);
		}

        if (m_facebookLogoutButton == null)
        {
            Debug.LogError("Missing reference to facebook logout button in OptionsMenu.");
        }
        else
        {
            m_facebookLogoutButton.SetCallbackDelegate(FacebookLogoutButtonPressed);
        }

		if (m_doneButton == null)
		{
			Debug.LogError("Missing reference to done button in OptionsMenu.");
		}
		else
		{
			m_doneButton.SetCallbackDelegate(DoneButtonPressed);
		}
	}

	private void SoundToggled(bool active)
	{
		AudioController.Instance.SetAudio(active);
	}

    private void NotificationsToggled(bool active)
    {
        Debug.Log("Toggle notification " + active);
    }

	private void RestoreButtonPressed()
	{
		if (RealMoneyPurchaseManager.Instance != null)
		{
			// With no purchase manager the press does nothing; otherwise one of the two callbacks
			// below reports the result.
			RealMoneyPurchaseManager.Instance.RestorePurchases(PurchasesRestored, RestoreFailed);
		}
	}

    private void FacebookLogoutButtonPressed()
    {
        SocialNetworkingManager.FacebookLogout();
        Debug.Log("Log out of facebook");
    }

	private void DoneButtonPressed()
	{
		// Back pops the options panel; if it was the only one on the stack, the title screen's
		// stack-clear handler brings the title back.
		if (MenuTransitionController.Instance != null)
			MenuTransitionController.Instance.Back();
	}
	
	void PurchasesRestored()
    {
        Debug.Log("Restore purchase success!");
    }

    void RestoreFailed(string error)
    {
        Debug.Log("Restore purchases failed: " + error);
    }
}
