/*
 * Holds one received gift: its message ID and text, plus the sender's name and ID.
 */
using UnityEngine;

public class Gift {
  
  public string messageID;
  public string messageText;
  public string senderName;
  public string senderID;
  
  public Gift (string mID, string mText, string sName, string sID){
    messageID = mID;
    messageText = mText;
    senderName = sName;
    senderID = sID;
  }
  
  
}
