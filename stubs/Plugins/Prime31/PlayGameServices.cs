// Stand-in for Prime31's Google Play Game Services plug-in (PlayGameServices, GPGManager,
// GPGAchievementMetadata, GPGLeaderboardTimeScope): never signed in. authenticate fails through
// GPGManager.authenticationFailedEvent; showing, submitting and unlocking only log.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class PlayGameServices
{
    public static void init(string clientId, bool requestAppStateScope, bool fetchMetadataAfterAuthentication, bool pauseUnityWhileShowingFullScreenViews)
    {
    }

    public static bool isSignedIn()
    {
        return false;
    }

    public static void authenticate()
    {
        Debug.Log("PlayGameServices: not signed in, authenticate refused");
        GPGManager.RaiseAuthenticationFailed("Not signed in to Google Play Games.");
    }

    public static List<GPGAchievementMetadata> getAllAchievementMetadata()
    {
        return new List<GPGAchievementMetadata>();
    }

    public static void showAchievements()
    {
        Debug.Log("PlayGameServices: not signed in, showAchievements ignored");
    }

    public static void showLeaderboard(string leaderboardId, GPGLeaderboardTimeScope timeScope)
    {
        Debug.Log("PlayGameServices: not signed in, showLeaderboard " + leaderboardId + " ignored");
    }

    public static void submitScore(string leaderboardId, long score)
    {
        Debug.Log("PlayGameServices: not signed in, score " + score + " for " + leaderboardId + " ignored");
    }

    public static void unlockAchievement(string achievementId, bool showsCompletionNotification)
    {
        Debug.Log("PlayGameServices: not signed in, unlock of " + achievementId + " ignored");
    }

    public static void incrementAchievement(string achievementId, int numSteps)
    {
        Debug.Log("PlayGameServices: not signed in, increment of " + achievementId + " ignored");
    }
}

public static class GPGManager
{
    public static event Action<string> authenticationSucceededEvent;
    public static event Action<string> authenticationFailedEvent;

    internal static void RaiseAuthenticationFailed(string error)
    {
        if (authenticationFailedEvent != null)
            authenticationFailedEvent(error);
    }
}

public class GPGAchievementMetadata
{
    public string achievementId;
    public double progress;
}

public enum GPGLeaderboardTimeScope
{
    All_Time
}
