// Stand-in for Prime31's Facebook graph client (Facebook.instance): there is no session, so graph
// requests and posts answer with an error through their callback. A test may hand it received app
// requests (TestReceiveRequest); "me/apprequests" then lists them, answered on the next frame as
// the real client answers later.
using System;
using System.Collections.Generic;
using Prime31;
using UnityEngine;

public class Facebook
{
    const string kNoSession = "No Facebook session.";

    static Facebook s_instance;

    // The received app requests a test handed over, in the graph API's shape:
    // { "id", "message", "from": { "name", "id" } }.
    static readonly List<Dictionary<string, object>> s_receivedRequests = new List<Dictionary<string, object>>();

    static FacebookAnswers s_answers;

    public static Facebook instance
    {
        get
        {
            if (s_instance == null)
                s_instance = new Facebook();
            return s_instance;
        }
    }

    public string accessToken
    {
        get { return null; }
    }

    public void graphRequest(string graphPath, HTTPVerb httpMethod, Action<string, object> completionHandler)
    {
        if (graphPath == "me/apprequests" && httpMethod == HTTPVerb.GET && s_receivedRequests.Count > 0)
        {
            List<object> data = new List<object>(s_receivedRequests);
            Dictionary<string, object> result = new Dictionary<string, object> { { "data", data } };
            AnswerNextFrame(() => completionHandler(null, result));
            return;
        }

        Debug.Log("Facebook: no session, graph request " + graphPath + " refused");
        completionHandler(kNoSession, null);
    }

    public void postMessageWithLink(string message, string link, string linkName, Action<string, object> completionHandler)
    {
        Debug.Log("Facebook: no session, post refused");
        completionHandler(kNoSession, null);
    }

    /// <summary>
    /// Test only: a friend's app request (a gift) arrives for the player. It stays listed until the
    /// game deletes it (FacebookAndroid.graphRequest(requestId, "DELETE", ...)) or the test clears.
    /// </summary>
    public static void TestReceiveRequest(string requestId, string message, string fromName, string fromId)
    {
        Dictionary<string, object> from = new Dictionary<string, object> { { "name", fromName }, { "id", fromId } };
        s_receivedRequests.Add(new Dictionary<string, object>
        {
            { "id", requestId },
            { "message", message },
            { "from", from },
        });
    }

    /// <summary>Test only: forgets every request handed over by TestReceiveRequest.</summary>
    public static void TestClearReceivedRequests()
    {
        s_receivedRequests.Clear();
    }

    internal static bool RemoveReceivedRequest(string requestId)
    {
        return s_receivedRequests.RemoveAll(r => (string)r["id"] == requestId) > 0;
    }

    static void AnswerNextFrame(Action answer)
    {
        if (s_answers == null)
        {
            GameObject go = new GameObject("Facebook answers (stand-in)");
            UnityEngine.Object.DontDestroyOnLoad(go);
            s_answers = go.AddComponent<FacebookAnswers>();
        }
        s_answers.pending.Add(answer);
    }
}

// Runs the Facebook answers that are due on the next frame.
class FacebookAnswers : MonoBehaviour
{
    internal readonly List<Action> pending = new List<Action>();

    void Update()
    {
        if (pending.Count == 0)
            return;

        Action[] due = pending.ToArray();
        pending.Clear();
        foreach (Action answer in due)
            answer();
    }
}
