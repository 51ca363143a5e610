/*
 * Panel that tells the player how long until gifts can be sent again. Its done button goes back to
 * the previous menu.
 */
using UnityEngine;

public class GiftingTimerPanel : MonoBehaviour {
	
	[SerializeField] private UIButtonDelegate m_doneButton;
  [SerializeField] private UILabel timerNotification;
  
	// Monobehaviour.

	void Awake() {
		if(m_doneButton != null) {
			m_doneButton.SetCallbackDelegate(ButtonDonePress);
		}
	}
  
  void ButtonDonePress () {
    MenuTransitionController.Instance.Back();
  }
  
  public void UpdateText () {
    // Integer division and remainder split the minutes, so 135 becomes 2 hours and 15 minutes.
    int hours = SocialNetworkingManager.minutesUntilGifting/60;
    int minutes = SocialNetworkingManager.minutesUntilGifting%60;
    timerNotification.text = "You'll be able to send gifts again in "+ hours.ToString() + " hours and " + minutes.ToString() + " minutes.";
  }
}
