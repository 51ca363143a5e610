/*
 * Drives banner, interstitial and rewarded-video ads on Android through MoPub, AdColony and a
 * native ad plugin, and remembers whether the player removed ads. InitializeAds subscribes the
 * static handlers once and, unless ads are removed, creates the banner, configures AdColony and
 * requests the first MoPub interstitial. PlayInterstitial picks AdColony, a loaded MoPub
 * interstitial or the native plugin, in that order. Plugin callbacks update the shared static
 * flags, request replacement interstitials and pause audio during AdColony videos. DisableAds
 * stores the removal flag in PlayerPrefs so later launches skip ad setup.
 */
using UnityEngine;

public static class AdManager
{
	private const string kMopubBannerIDiPhone = "MOPUB_BANNER_ID_IPHONE";
	private const string kMopubBannerIDiPad = "MOPUB_BANNER_ID_IPAD";
	private const string kMopubInterstitialID = "MOPUB_INTERSTITIAL_ID";
	private const string kMopubBannerIDAndroid = "MOPUB_BANNER_ID_ANDROID";
	private const string kMopubInterstitialIDAndroid = "MOPUB_INTERSTITIAL_ID_ANDROID";
	private const string kAdColonyAppID = "ADCOLONY_APP_ID"; 
	private const string kAdColonyZoneID = "ADCOLONY_ZONE_ID"; 
	private const string kAdColonyEarnCoinsZoneID = "ADCOLONY_EARN_COINS_ZONE_ID"; 
	private const string kAdColonyAppIDAndroid = "ADCOLONY_APP_ID_ANDROID"; 
	private const string kAdColonyZoneIDAndroid = "ADCOLONY_ZONE_ID_ANDROID"; 
	private const string kAdColonyEarnCoinsZoneIDAndroid = "ADCOLONY_EARN_COINS_ZONE_ID_ANDROID"; 
	private const string kFuseboxxID = "FUSEBOXX_ID";
	/// <summary>
	/// PlayerPrefs key whose value 1 means ads were removed; InitializeAds reads it and DisableAds
	/// writes it.
	/// </summary>
	private const string kAdRemovedKey = "areAdsRemoved";

	/// <summary>
	/// This code only ever sets it to true; once it is true, banner creation and interstitials are
	/// skipped.
	/// </summary>
	public static bool hasRemovedAds;

	private static void RegisterEvents()
	{
		AdColony.OnVideoFinished += AdColonyFinished;
		AdColony.OnVideoStarted += AdColonyStarted;
		AdColony.OnV4VCResult += OnV4VCResult;
		MoPubAndroidManager.onAdFailedEvent += adViewDidFailToLoadAdEvent;
		MoPubAndroidManager.onAdLoadedEvent += adViewDidLoadAdEvent;
		MoPubAndroidManager.onInterstitialFailedEvent += adViewDidFailToLoadAdEvent;
		MoPubAndroidManager.onInterstitialLoadedEvent += interstitialDidLoadAdEvent;
		MoPubAndroidManager.onInterstitialDismissedEvent += interstitialDidDismissEvent;
		NativeAdsAndroidManager.onInterstitialFailedEvent += nativeAdFailedEvent;
	}
	private static void OnDestroy()
	{
		AdColony.OnVideoFinished -= AdColonyFinished;
		AdColony.OnVideoStarted -= AdColonyStarted;
		AdColony.OnV4VCResult -= OnV4VCResult;
		MoPubAndroidManager.onAdFailedEvent -= adViewDidFailToLoadAdEvent;
		MoPubAndroidManager.onAdLoadedEvent -= adViewDidLoadAdEvent;
		MoPubAndroidManager.onInterstitialFailedEvent -= adViewDidFailToLoadAdEvent;
		MoPubAndroidManager.onInterstitialLoadedEvent -= interstitialDidLoadAdEvent;
		MoPubAndroidManager.onInterstitialDismissedEvent -= interstitialDidDismissEvent;
		NativeAdsAndroidManager.onInterstitialFailedEvent -= nativeAdFailedEvent;
	}

	/// <summary>
	/// Can run on every scene start: the PlayerPrefs check repeats, but isInitialized stops
	/// handlers being subscribed twice and ads being set up again. If ads were removed before
	/// launch, the handlers are still subscribed but nothing loads.
	/// </summary>
	public static void InitializeAds()
	{
		if (PlayerPrefs.GetInt(kAdRemovedKey) == 1)
		{
			hasRemovedAds = true;
		}

		Debug.Log("Initialize Ads");
		if (!isInitialized)
		{
			RegisterEvents();
			if (!hasRemovedAds)
			{
				Debug.Log("Initialize Ads hasRemovedAds = false");
				ShowBanner();
				NativeAdsAndroid.init();
				// Registers both zones: the interstitial video zone and the earn-coins zone that
				// PlayAdColonyEarnCoins uses.
				AdColony.Configure("1.0", kAdColonyAppIDAndroid, new string[] { kAdColonyZoneIDAndroid, kAdColonyEarnCoinsZoneIDAndroid});
				// Requests the first MoPub interstitial; interstitialDidLoadAdEvent sets
				// hasMoPubInterstitial once it arrives.
				MoPubAndroid.requestInterstitalAd(kMopubInterstitialIDAndroid);
			}
			isInitialized = true;
		}
	}

	public static void ShowBanner()
	{
		Debug.Log("Show Banner");
		if (!hasRemovedAds)
		{
			Debug.Log("Show Banner hasRemovedAds = false");
			MoPubAndroid.createBanner(kMopubBannerIDAndroid, MoPubAdPlacement.BottomCenter);
		}
	}

	private static bool hasShownFuseAd = false;
	/// <summary>
	/// True from a MoPub interstitial load until its dismissal.
	/// </summary>
	private static bool hasMoPubInterstitial = false;
	private static bool isInitialized = false;
	/// <summary>
	/// True while an AdColony video plays; AdInitialize reads it to keep audio paused in a newly
	/// started scene.
	/// </summary>
	public static bool isAdColonyInProgress = false;

	/// <summary>
	/// Does nothing once ads are removed; interstitialCount counts each attempt, whichever provider
	/// is chosen.
	/// </summary>
	public static void PlayInterstitial()
	{
		Debug.Log("Play Interstitial");
		if (!hasRemovedAds)
		{
			Debug.Log("Play Interstitial hasRemovedAds = false");
			Debug.Log("Is video available: " + AdColony.IsVideoAvailable());
			Debug.Log("Is MoPub availble: " + hasMoPubInterstitial);
			if (AdColony.IsVideoAvailable())
			{
				AdColony.ShowVideoAd(kAdColonyZoneIDAndroid);
			}
			else if (hasMoPubInterstitial)
			{
				Debug.Log("Show MoPub");
				MoPubAndroid.showInterstitalAd();
			}
			else
			{
				// Last fallback; if it fails, nativeAdFailedEvent requests a MoPub interstitial
				// for the next call.
				NativeAdsAndroid.showInterstitial();
			}
			interstitialCount++;
		}
	}

	static int interstitialCount = 0;

	public static void PlayAdColonyEarnCoins()
	{
		AdColony.OfferV4VC(true, kAdColonyEarnCoinsZoneIDAndroid);
	}

	/// <summary>
	/// Shows the MoPub interstitial directly, without the hasRemovedAds and hasMoPubInterstitial
	/// checks that PlayInterstitial makes.
	/// </summary>
	public static void PlayMopubAndroid()
	{
		MoPubAndroid.showInterstitalAd();
	}

	/// <summary>
	/// Saves the removal and destroys the banner; pending interstitials are not cancelled, but
	/// PlayInterstitial and ShowBanner check hasRemovedAds first.
	/// </summary>
	public static void DisableAds()
	{
		PlayerPrefs.SetInt(kAdRemovedKey, 1);
		hasRemovedAds = true;
		Debug.Log("Destroy Banner");
		MoPubAndroid.destroyBanner();
	}

//	for NativeAds
	private static void nativeAdFailedEvent()
	{
		MoPubAndroid.requestInterstitalAd(kMopubInterstitialIDAndroid);
	}

	private static void adViewDidFailToLoadAdEvent()
	{
		Debug.Log("adViewDidFailToLoadAdEvent");
	}

	private static void adViewDidLoadAdEvent()
	{
		Debug.Log("adViewDidLoadAdEvent");
	}
	private static void interstitialDidLoadAdEvent()
	{
		Debug.Log("interstitialDidLoadAdEvent");
		hasMoPubInterstitial = true;
	}
	
	private static void interstitialDidFailToLoadAdEvent()
	{
		hasMoPubInterstitial = false;
		MoPubAndroid.requestInterstitalAd(kMopubInterstitialIDAndroid);
	}
	
	/// <summary>
	/// Clears the flag and requests the next interstitial so one is ready for the following
	/// PlayInterstitial.
	/// </summary>
	private static void interstitialDidDismissEvent()
	{
		hasMoPubInterstitial = false;
		Debug.Log("interstitialDidDismissEvent");
		MoPubAndroid.requestInterstitalAd(kMopubInterstitialIDAndroid);
	}

	private static void interstitialDidExpireEvent()
	{
		hasMoPubInterstitial = false;
		MoPubAndroid.requestInterstitalAd(kMopubInterstitialIDAndroid);
	}

	/// <summary>
	/// Audio stays paused from video start until AdColonyFinished.
	/// </summary>
	private static void AdColonyStarted()
	{
		isAdColonyInProgress = true;
		AudioListener.pause = true;
	}

	private static void AdColonyFinished()
	{
		isAdColonyInProgress = false;
		AudioListener.pause = false;
	}

	/// <summary>
	/// On success the rewarded amount goes straight to CurrencyManager; a failure only logs.
	/// </summary>
	private static void OnV4VCResult(bool success, string name, int amount)
	{
		if (success)
		{
			CurrencyManager.AddCoins(amount);
			Debug.Log("Earn coins: " + amount);
		}
		else
		{
			Debug.Log("Failed earn coins");
		}
	}

	private static void FuseSessionStarted()
	{
	}

	
	private static void FuseAdAvailableResponse(int isAdAvailable, int hasError)
	{
	}

	private static void FuseNotificationResponse(string response)
	{
		Debug.Log(response);
	}

	private static void FuseAdClose()
	{
	}
}
