/*
 * Shows one received gift. GetGift stores it and fills in the sender's picture and name. Pressing
 * the button sends a Graph DELETE for the message, adds 10 coins, and disables and greys the
 * button so it can't be pressed again.
 */
using UnityEngine;

public class GiftPane : MonoBehaviour {
  
  Gift gift;
  
  [SerializeField] GetFacebookProfileImage profileImage;
  [SerializeField] UILabel gifterName;
  
  [SerializeField] UIButtonDelegate giftButton;
  [SerializeField] UISprite giftButtonSprite;
  
  // Use this for initialization
  void Awake () {
    if (giftButton != null) {
      giftButton.SetCallbackDelegate(GiftButtonPressed);
    }
   
	}
  
  public void GetGift (Gift g) {
    gift = g;
    profileImage.ShowPicture(gift.senderID);
    gifterName.text = gift.senderName;
  }
  
  /// <summary>
  /// Needs GetGift to have run first, since it reads the stored gift's message ID.
  /// </summary>
  private void GiftButtonPressed () {
    System.Collections.Generic.Dictionary<string, string> parameters = new System.Collections.Generic.Dictionary<string, string>();
    FacebookAndroid.graphRequest(gift.messageID,"DELETE", parameters);
    CurrencyManager.AddCoins(10);
    giftButton.collider.enabled = false;
    giftButtonSprite.color = Color.gray;
  }
}
