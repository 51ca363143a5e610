// Stand-in for Prime31's Facebook plug-in for Android (FacebookAndroid, FacebookManager): no
// session; login fails through loginFailedEvent and dialogs through dialogFailedEvent. Deleting a
// request a test handed to Facebook.TestReceiveRequest removes it; other graph requests are refused.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class FacebookAndroid
{
    public static void init()
    {
    }

    public static bool isSessionValid()
    {
        return false;
    }

    public static void loginWithPublishPermissions(string[] permissions)
    {
        Debug.Log("FacebookAndroid: no Facebook account, login refused");
        FacebookManager.RaiseLoginFailed("Facebook login failed: no account.");
    }

    public static void logout()
    {
        Debug.Log("FacebookAndroid: logged out (there was no session)");
    }

    public static void showDialog(string dialogType, Dictionary<string, string> parameters)
    {
        Debug.Log("FacebookAndroid: no session, dialog " + dialogType + " refused");
        FacebookManager.RaiseDialogFailed("No Facebook session.");
    }

    public static void graphRequest(string graphPath, string httpMethod, Dictionary<string, string> parameters)
    {
        if (httpMethod == "DELETE" && Facebook.RemoveReceivedRequest(graphPath))
            return;

        Debug.Log("FacebookAndroid: no session, graph request " + httpMethod + " " + graphPath + " refused");
    }
}

public static class FacebookManager
{
    public static event Action sessionOpenedEvent;
    public static event Action<string> loginFailedEvent;
    public static event Action reauthorizationSucceededEvent;
    public static event Action<string> reauthorizationFailedEvent;
    public static event Action<string> dialogCompletedWithUrlEvent;
    public static event Action<string> dialogFailedEvent;

    internal static void RaiseLoginFailed(string error)
    {
        if (loginFailedEvent != null)
            loginFailedEvent(error);
    }

    internal static void RaiseDialogFailed(string error)
    {
        if (dialogFailedEvent != null)
            dialogFailedEvent(error);
    }
}
