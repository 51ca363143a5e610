// Stand-in for the Fuse Powered analytics plug-in (FuseAPI): events are only logged.
using UnityEngine;

public static class FuseAPI
{
    public static void RegisterEvent(string name, string paramName, string paramValue)
    {
        Debug.Log("FuseAPI: event " + name + " " + paramName + "=" + paramValue + " not sent");
    }
}
