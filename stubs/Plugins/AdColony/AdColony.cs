// Stand-in for the AdColony video ads plug-in: never has a video. ShowVideoAd only logs, and a
// V4VC offer reports no reward through OnV4VCResult.
using System;
using UnityEngine;

public static class AdColony
{
    public static event Action OnVideoStarted;
    public static event Action OnVideoFinished;
    public static event Action<bool, string, int> OnV4VCResult;

    public static void Configure(string appVersion, string appId, string[] zoneIds)
    {
    }

    public static bool IsVideoAvailable()
    {
        return false;
    }

    public static void ShowVideoAd(string zoneId)
    {
        Debug.Log("AdColony: no video available in zone " + zoneId);
    }

    public static void OfferV4VC(bool showPopup, string zoneId)
    {
        Debug.Log("AdColony: no video available in zone " + zoneId + ", no reward");
        if (OnV4VCResult != null)
            OnV4VCResult(false, string.Empty, 0);
    }
}
