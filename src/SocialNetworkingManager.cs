/*
 * Wraps the Prime31 Facebook plugin for Android. Initialize subscribes static handlers to
 * FacebookManager events and, when no valid session exists, starts a login with publish
 * permissions. Those handlers keep shared static flags (isFacebookLoggedIn, canPublish,
 * isGiftingAvailable) that the public calls then read. Gifting runs through the apprequests
 * dialog: a completed dialog stores the time in PlayerPrefs under "GiftTime", and
 * FacebookGiftTimeCheck later reads it to enforce a four-hour wait. FacebookGetRequests loads
 * incoming requests into giftsReceived and then raises onGiftsReceived.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using Prime31;


public static class SocialNetworkingManager
{
	public static void Initialize()
	{
		// Handlers are added only while isFacebookLoggedIn is false, so calls made after login add
		// nothing, while each call made before it adds the handlers once more.
		if (!isFacebookLoggedIn)
		{
			FacebookManager.sessionOpenedEvent += FacebookLoginSuccess;
			FacebookManager.loginFailedEvent += FacebookLoginFailed;
			FacebookManager.reauthorizationSucceededEvent += FacebookReauthorizeSuccess;
			FacebookManager.reauthorizationFailedEvent += FacebookReauthorizeFailure;
			FacebookManager.dialogCompletedWithUrlEvent += dialogCompletedEvent;
            FacebookManager.dialogFailedEvent += dialogFailedEvent;
			if(!FacebookAndroid.isSessionValid())
			{
				FacebookAndroid.init();
                FacebookAndroid.loginWithPublishPermissions(new string[] { "publish_actions", "publish_stream" });
			}
            else
            {
                // A session that is still valid counts as logged in without waiting for
                // sessionOpenedEvent.
                isFacebookLoggedIn = true;
            }
		}
	}
	
	public static void completionHandler( string error, object result )
	{
		if( error != null )
		{
			Debug.LogError( error );
		}
		else
		{
			// Used as the callback of FacebookPostMessage; the result is only logged, key by key.
			var dict = Prime31.DeserializationExtensions.toHashtable( result );
            Debug.Log(result);
            foreach (DictionaryEntry pair in dict)
            {
                Debug.Log(pair.Key.ToString() + ": " + pair.Value.ToString());
            }
		}
	}
	
	public static void FacebookLogin()
	{
		if (!isFacebookLoggedIn)
		{
            FacebookAndroid.loginWithPublishPermissions(new string[] { "publish_actions", "publish_stream" });
		}
	}
	
	public static void FacebookLogout()
	{
		FacebookAndroid.logout();
		// The flag is cleared at once rather than by an event, so FacebookLogin and
		// FacebookPostMessage see the logged-out state right away.
		isFacebookLoggedIn = false;
	}
	
	public static void FacebookGiveGift()
	{
        Dictionary<string, string> gift = new Dictionary<string, string>()
		{
			{ "message" , "Here's 10 coins for Army Academy!" },
            { "title", "Gift coins to friends!" },
		};
        // The dialog's outcome comes back through dialogCompletedEvent or dialogFailedEvent, which
        // set isGiftingAvailable.
        FacebookAndroid.showDialog("apprequests", gift);
	}
    
    static void FacebookLoginSuccess()
    {
    	isFacebookLoggedIn = true;
    	Debug.Log("Access token: " + Facebook.instance.accessToken);
    }
    
    static void FacebookReauthorizeSuccess()
    {
        canPublish = true;
    }
    
    static void FacebookReauthorizeFailure(string error)
    {
        canPublish = false;
        Debug.Log(error);
    }
    
    static void FacebookLoginFailed(string error)
    {
    	Debug.Log(error);
    }
    
    public static void FacebookPostMessage(string message)
    {
        // When not logged in, the post is dropped without any callback.
        if (isFacebookLoggedIn)
        {
            Facebook.instance.postMessageWithLink(message, "https://www.facebook.com/apps/application.php?id=YOUR_FACEBOOK_APP_ID", "Army Academy", completionHandler);
        }
    }


    public delegate void GiftsReceived();

    public static List<Gift> giftsReceived = new List<Gift>();
    public static event GiftsReceived onGiftsReceived;
	public static bool isFacebookLoggedIn = false;
    /// <summary>
    /// Equal to 240 minutes; FacebookGiftTimeCheck subtracts the elapsed minutes from it.
    /// </summary>
    public const int kMinutesBetweenGifting = 4 * 60;
	public static bool isGiftingAvailable;
    public static int minutesUntilGifting;
    public static bool canPublish;
    static bool hasAskedForAuthorization;

    public static void FacebookGetRequests()
    {
        // The list is cleared before the request returns, so it reads as empty until the callback
        // fills it.
        giftsReceived.Clear();
        Facebook.instance.graphRequest("me/apprequests", HTTPVerb.GET, (error, obj) =>
        {
            Debug.Log("in graph request");
            if (error != null)
                return;

            if (obj == null)
                return;

            Prime31.Utils.logObject(obj);
            var dict = obj as IDictionary;
            var items = dict["data"] as IList;
            for (int i = 0; i < items.Count; ++i)
            {
                var item = items[i] as IDictionary;
                var from = item["from"] as IDictionary;
                // Each entry must hold id, message and a from object with name and id, passed to
                // Gift in that order.
                giftsReceived.Add(new Gift(item["id"].ToString(), item["message"].ToString(), from["name"].ToString(), from["id"].ToString()));
                Debug.Log("before sender ID");
            }
            onGiftsReceived();
        });
    }
	public static void FacebookGiftTimeCheck()
	{
		if(PlayerPrefs.HasKey("GiftTime"))
		{
			// The value was written by dialogCompletedEvent as DateTime.ToBinary converted to a
			// string.
			long savedGiftTime = Convert.ToInt64(PlayerPrefs.GetString("GiftTime"));
			DateTime lastGiftTime = DateTime.FromBinary(savedGiftTime);
			DateTime now = DateTime.Now;
			TimeSpan elapsedTime = now.Subtract(lastGiftTime);
            if (elapsedTime.TotalHours < 4)
            { 
                isGiftingAvailable = false;
                // Example: 90 minutes elapsed gives 240 - 90 = 150 minutes left;
                // minutesUntilGifting changes only on this branch.
                minutesUntilGifting = kMinutesBetweenGifting - (int)elapsedTime.TotalMinutes;
            }
            else
            {
                isGiftingAvailable = true;
            }
		}
		else
		{
			isGiftingAvailable = true;
		}
	}
	
	static void dialogCompletedEvent( string url)
    {
    	Debug.Log("dialogCompletedEvent: " + url);
        // Only a URL containing "success" or "request" and longer than 30 characters starts the
        // wait; every other outcome leaves gifting available.
        if (url.Contains("success") || url.Contains("request"))
        {
            if (url.Length > 30)
            {
                PlayerPrefs.SetString("GiftTime", DateTime.Now.ToBinary().ToString());
                isGiftingAvailable = false;
            }
            else
                isGiftingAvailable = true;
        }
        else
            isGiftingAvailable = true;
    }
    
    static void dialogFailedEvent( string error )
    {
        Debug.Log( "dialogFailedEvent: " + error );
        isGiftingAvailable = true;
    }

}
