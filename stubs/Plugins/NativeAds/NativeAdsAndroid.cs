// Stand-in for the NativeAds plug-in for Android (NativeAdsAndroid, NativeAdsAndroidManager): no ad
// is ever available; showing an interstitial fails through onInterstitialFailedEvent.
using System;
using UnityEngine;

public static class NativeAdsAndroid
{
    public static void init()
    {
    }

    public static void showInterstitial()
    {
        Debug.Log("NativeAdsAndroid: no interstitial ad available");
        NativeAdsAndroidManager.RaiseInterstitialFailed();
    }
}

public static class NativeAdsAndroidManager
{
    public static event Action onInterstitialFailedEvent;

    internal static void RaiseInterstitialFailed()
    {
        if (onInterstitialFailedEvent != null)
            onInterstitialFailedEvent();
    }
}
