// Stand-in for the MoPub ads plug-in for Android (MoPubAndroid, MoPubAndroidManager,
// MoPubAdPlacement): no ad is ever available; banner and interstitial requests fail through
// onAdFailedEvent and onInterstitialFailedEvent. No interstitial is ever shown, so
// onInterstitialDismissedEvent is never raised.
using System;
using UnityEngine;

public enum MoPubAdPlacement
{
    BottomCenter
}

public static class MoPubAndroid
{
    public static void createBanner(string adUnitId, MoPubAdPlacement position)
    {
        Debug.Log("MoPubAndroid: no banner ad available");
        MoPubAndroidManager.RaiseAdFailed();
    }

    public static void destroyBanner()
    {
    }

    public static void requestInterstitalAd(string adUnitId)
    {
        Debug.Log("MoPubAndroid: no interstitial ad available");
        MoPubAndroidManager.RaiseInterstitialFailed();
    }

    public static void showInterstitalAd()
    {
        Debug.Log("MoPubAndroid: no interstitial ad loaded, nothing shown");
    }
}

public static class MoPubAndroidManager
{
    public static event Action onAdLoadedEvent;
    public static event Action onAdFailedEvent;
    public static event Action onInterstitialLoadedEvent;
    public static event Action onInterstitialFailedEvent;
    public static event Action onInterstitialDismissedEvent;

    internal static void RaiseAdFailed()
    {
        if (onAdFailedEvent != null)
            onAdFailedEvent();
    }

    internal static void RaiseInterstitialFailed()
    {
        if (onInterstitialFailedEvent != null)
            onInterstitialFailedEvent();
    }
}
