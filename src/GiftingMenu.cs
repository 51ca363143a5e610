/*
 * Menu for giving and collecting gifts. While enabled, it listens for
 * SocialNetworkingManager.onGiftsReceived. The first time that event fires, it builds one GiftPane
 * per received gift under the grid; hasReceivedGifts makes later events do nothing. The give
 * button checks the gift timer, then either sends a gift or shows the timer panel with fresh text.
 */
using UnityEngine;


public class GiftingMenu : MonoBehaviour {
	[SerializeField] private UIButtonDelegate m_doneButton;
	[SerializeField] private UIButtonDelegate m_giveButton;
  
  [SerializeField] private GameObject giftTimerPanel;
  [SerializeField] GameObject giftPrefab;
  [SerializeField] GameObject giftGrid;
  
  bool canGiveGifts = true;

  bool hasReceivedGifts = false;

	//
	// Private.
	//

	void OnEnable() {
    SocialNetworkingManager.onGiftsReceived += GiftsReceived; 
  }

  void OnDisable() {
    SocialNetworkingManager.onGiftsReceived -= GiftsReceived;  
  }

	// Monobehaviour.

	void Awake() {
		if(m_doneButton == null) {
			Debug.LogError("Missing reference to done button in GiftingMenu.");
		} else {
			m_doneButton.SetCallbackDelegate(DoneButtonPressed);
		}
		
		if(m_giveButton == null) {
			Debug.LogError("Missing reference to give button in GiftingMenu.");
		} else {
			m_giveButton.SetCallbackDelegate(GiveButtonPress);
		}
    
    canGiveGifts = CheckGiftTimer(); 
	}
	
	void DoneButtonPressed() {
    if(MenuTransitionController.Instance != null) {
			MenuTransitionController.Instance.Back();
		}
	}
  
  void GiveButtonPress() {
    // Runs the time check before reading isGiftingAvailable, so the branch below sees whatever
    // that check sets.
    SocialNetworkingManager.FacebookGiftTimeCheck();
    if (SocialNetworkingManager.isGiftingAvailable){
      SocialNetworkingManager.FacebookGiveGift();
    } else {
      // The text is updated before the panel is brought in, so it appears with the current wait.
      giftTimerPanel.GetComponent<GiftingTimerPanel>().UpdateText();
      MenuTransitionController.Instance.BringIn(giftTimerPanel);
    }
  }
  
  void GiftsReceived() {
    if (!hasReceivedGifts) {
      for (int i = 0; i < SocialNetworkingManager.giftsReceived.Count; i++) {
        GameObject newGift = (GameObject)Instantiate(giftPrefab);
        // Local position and scale are reset after parenting so each pane starts neutral under the
        // grid. The grid then lays them out once repositionNow is set below.
        newGift.transform.parent = giftGrid.transform;
        newGift.transform.localPosition = Vector3.zero;
        newGift.transform.localScale = Vector3.one;
        newGift.GetComponent <GiftPane>().GetGift(SocialNetworkingManager.giftsReceived[i]);
      }
      giftGrid.GetComponent<UIGrid>().repositionNow = true;
      hasReceivedGifts = true;
    }
  }
  
  bool CheckGiftTimer () {
    return false;
  }
}
