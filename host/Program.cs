// The start: does the engine's part (scenes, frames, touches, contacts, the screen) and reads typed commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

public class HostSession
{
    private static readonly Vector2 kScreenCentre = new Vector2(640f, 360f);
    private const float kSwipeDistance = 200f;
    private const int kSwipeFrames = 4;

    private readonly TextWriter m_out;

    /// <summary>Registers the scenes and resources and loads "Menu".</summary>
    public HostSession(TextWriter output)
    {
        m_out = output;
        EngineHost.Reset();
        EngineHost.SceneLoaded += name => m_out.WriteLine("Scene loaded: " + name);
        Scenes.Register();
        Application.LoadLevel("Menu");
    }

    /// <summary>Runs one typed command; false on quit.</summary>
    public bool Execute(string line)
    {
        string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return true;
        string arg = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "click": Click(arg); break;
            case "tap": Press(0f, Vector2.zero, null); break;
            case "hold": Press(Seconds(arg), Vector2.zero, null); break;
            case "swipe": Swipe(arg); break;
            case "touch": Touch(arg); break;
            case "wait": EngineHost.RunFor(Seconds(arg)); break;
            case "show": Show(); break;
            case "quit": return false;
            default: m_out.WriteLine("Unknown command: " + words[0]); break;
        }
        return true;
    }

    private static float Seconds(string arg)
    {
        float seconds;
        return float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) ? seconds : 0f;
    }

    private static Vector2 Direction(string arg)
    {
        switch (arg)
        {
            case "up": return new Vector2(0f, kSwipeDistance);
            case "down": return new Vector2(0f, -kSwipeDistance);
            case "left": return new Vector2(-kSwipeDistance, 0f);
            case "right": return new Vector2(kSwipeDistance, 0f);
        }
        return Vector2.zero;
    }

    /// <summary>NGUI's part: press, release and click on the first active object on screen of that name whose collider is on.</summary>
    private void Click(string name)
    {
        GameObject target = Find(name);
        if (target == null || !OnScreen(target.transform))
        {
            m_out.WriteLine("Nothing to click: " + name);
            return;
        }
        target.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        target.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
        if (target.activeInHierarchy)
            target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        EngineHost.Step();
    }

    /// <summary>The active object with an enabled collider named so (else whose label reads so), one on screen first.</summary>
    private static GameObject Find(string name)
    {
        GameObject found = null;
        for (int pass = 0; pass < 2 && found == null; pass++)
        {
            foreach (Collider collider in UnityEngine.Object.FindObjectsOfType(typeof(Collider)))
            {
                GameObject go = collider.gameObject;
                UILabel label = pass == 1 ? go.GetComponentInChildren<UILabel>() : null;
                bool named = pass == 0 ? go.name == name : label != null && label.text == name;
                if (!collider.enabled || !go.activeInHierarchy || !named)
                    continue;
                if (OnScreen(go.transform))
                    return go;
                if (found == null)
                    found = go;
            }
        }
        return found;
    }

    /// <summary>
    /// The screen: in a scene with a UIRoot, what lies inside that root's virtual screen (manualHeight high,
    /// the screen's aspect wide) and inside the clip of each clipping UIPanel above it; objects outside the
    /// root are placed in it by their world position. A scene with no UIRoot shows all but what a panel clips.
    /// </summary>
    private static bool OnScreen(Transform t)
    {
        // A clipping UIPanel (clipRange: centre x, y and size, in the panel's own space) hides what lies outside it.
        for (Transform a = t; a != null; a = a.parent)
        {
            UIPanel panel = a.GetComponent<UIPanel>();
            Vector4 clip = panel != null ? panel.clipRange : Vector4.zero;
            Vector3 q = a.InverseTransformPoint(t.position);
            if (clip.z > 0f && clip.w > 0f && (Mathf.Abs(q.x - clip.x) > clip.z / 2f + 0.5f || Mathf.Abs(q.y - clip.y) > clip.w / 2f + 0.5f))
                return false;
        }
        UIRoot root = (UIRoot)UnityEngine.Object.FindObjectOfType(typeof(UIRoot));
        if (root == null)
            return true;
        Vector3 p = root.transform.InverseTransformPoint(t.position);
        float halfHeight = root.manualHeight / 2f;
        float halfWidth = halfHeight * Screen.width / Screen.height;
        return Mathf.Abs(p.x) <= halfWidth + 0.5f && Mathf.Abs(p.y) <= halfHeight + 0.5f;
    }

    /// <summary>"swipe DIR" drags a touch that hits no widget; "swipe DIR NAME" drags on that object (NGUI's part).</summary>
    private void Swipe(string arg)
    {
        string[] words = arg.Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
        GameObject target = null;
        if (words.Length > 1)
        {
            target = Find(words[1].Trim());
            if (target == null)
            {
                m_out.WriteLine("Nothing to swipe: " + words[1].Trim());
                return;
            }
        }
        Press(0f, Direction(words.Length > 0 ? words[0] : ""), target);
    }

    /// <summary>A touch sent to the target, or else to UICamera.fallThrough: held for some seconds, or dragged (a swipe).</summary>
    private void Press(float seconds, Vector2 drag, GameObject target)
    {
        Vector2 position = kScreenCentre;
        EngineHost.SetTouch(position);
        Send(target, "OnPress", true);
        EngineHost.Step();
        if (seconds > 0f)
            EngineHost.RunFor(seconds);
        for (int i = 0; drag != Vector2.zero && i < kSwipeFrames; i++)
        {
            Vector2 delta = drag / kSwipeFrames;
            position += delta;
            EngineHost.SetTouch(position);
            Send(target, "OnDrag", delta);
            EngineHost.Step();
        }
        Send(target, "OnPress", false);
        if (drag == Vector2.zero)
            Send(target, "OnClick", null);
        EngineHost.EndTouch();
        EngineHost.Step();
    }

    private static void Send(GameObject target, string message, object arg)
    {
        if (target == null)
            target = UICamera.fallThrough;
        if (target == null)
            return;
        if (arg == null)
            target.SendMessage(message, SendMessageOptions.DontRequireReceiver);
        else
            target.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>The physics' part: the player character's collider, when on, enters the trigger of that name.</summary>
    private void Touch(string name)
    {
        BasePlayerCharacter player = (BasePlayerCharacter)UnityEngine.Object.FindObjectOfType(typeof(BasePlayerCharacter));
        Collider playerCollider = player != null ? player.GetComponentInChildren<Collider>() : null;
        Collider triggerCollider = null;
        foreach (Collider collider in UnityEngine.Object.FindObjectsOfType(typeof(Collider)))
        {
            // An enabled collider on an active object of that name, or below it; a switched-off one is entered by nothing.
            if (triggerCollider != null || !collider.enabled || !collider.gameObject.activeInHierarchy || player == null || collider.transform.IsChildOf(player.transform))
                continue;
            for (Transform t = collider.transform; t != null && triggerCollider == null; t = t.parent)
                if (t.name == name)
                    triggerCollider = collider;
        }
        GameObject trigger = triggerCollider != null ? triggerCollider.gameObject : null;
        HostJungleHands hands = player != null ? player.GetComponent<HostJungleHands>() : null;
        Collider meeting = hands != null && trigger != null ? hands.Meeting(triggerCollider) : playerCollider;
        if (triggerCollider == null || meeting == null || !meeting.enabled)
        {
            m_out.WriteLine("Nothing to touch: " + name);
            return;
        }
        trigger.SendMessage("OnTriggerEnter", playerCollider, SendMessageOptions.DontRequireReceiver);
        playerCollider.gameObject.SendMessage("OnTriggerEnter", triggerCollider, SendMessageOptions.DontRequireReceiver);
        EngineHost.Step();
    }

    /// <summary>The screen's part: the scene name, every active label on screen, and each named sprite as "name: (sprite)".</summary>
    private void Show()
    {
        m_out.WriteLine("scene: " + Application.loadedLevelName);
        foreach (UIWidget widget in UnityEngine.Object.FindObjectsOfType(typeof(UIWidget)))
        {
            if (!widget.enabled || !widget.gameObject.activeInHierarchy || !OnScreen(widget.transform))
                continue;
            UILabel label = widget as UILabel;
            UISprite sprite = widget as UISprite;
            if (label != null)
                m_out.WriteLine(label.name + ": " + label.text);
            else if (sprite != null && !string.IsNullOrEmpty(sprite.spriteName))
                m_out.WriteLine(sprite.name + ": (" + sprite.spriteName + ")");
        }
    }
}

public static class Program
{
    public static void Main()
    {
        HostSession session = new HostSession(Console.Out);
        string line;
        while ((line = Console.ReadLine()) != null && session.Execute(line))
        {
        }
    }
}
