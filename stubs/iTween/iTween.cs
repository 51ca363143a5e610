// Stand-in for iTween (Bob Berkebile's tweening library): one iTween component per tween on its
// target; it waits its delay, then moves, scales, rotates, punches or colours the target frame by
// frame with its ease and loop type, and sends its onstart/oncomplete messages.
using System.Collections;
using UnityEngine;

/// <summary>
/// Tweens a GameObject through one iTween component per tween: Launch lower-cases the argument
/// keys, turns int and double values into floats, and stores time (default 1), delay, ease (default
/// easeOutExpo) and loop type on the new component. Update counts the delay down, sends onstart,
/// and on the first run disposes other started tweens of the same type and method and fixes start
/// and end values in GenerateTargets. Apply turns the elapsed fraction into an eased position,
/// scale, rotation, punch or material colour; Complete snaps to the end, then disposes the
/// component or restarts it for the next loop, and sends oncomplete.
/// </summary>
public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        easeInCirc,
        easeOutCirc,
        easeInOutCubic,
        easeOutQuint,
        easeInOutSine,
        easeOutExpo,
        linear,
        easeOutBounce,
        easeInBack,
        easeOutBack,
        easeInOutBack,
        punch,
    }

    public enum LoopType
    {
        none,
        loop,
        pingPong,
    }

    // Set by Launch; a copy made by Instantiate has none and removes itself.
    string mType;
    string mMethod;
    Hashtable mArgs;
    float mTime;
    float mDelay;
    EaseType mEase;
    LoopType mLoop;
    bool mRealTime;
    bool mLocal;

    bool mStarted;
    bool mLooped;
    bool mDone;
    bool mReverse;
    float mRunning;
    float mDelayLeft;
    float mLastRealTime;
    Vector3 mFrom;
    Vector3 mTo;
    Vector3 mLast;
    Color mColorFrom;
    Color mColorTo;

    // ---- Arguments ----

    /// <summary>A Hashtable from name, value pairs.</summary>
    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable(args.Length / 2);
        if (args.Length % 2 != 0)
        {
            Debug.LogError("Tween Error: Hash requires an even number of arguments!");
            return null;
        }
        // A repeated name keeps its last value here; iTween's Hash uses Hashtable.Add, which
        // throws on a duplicate key.
        for (int i = 0; i < args.Length - 1; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    // A copy with lower-case keys and whole or double numbers turned into floats.
    static Hashtable CleanArgs(Hashtable args)
    {
        Hashtable clean = new Hashtable(args.Count);
        foreach (DictionaryEntry item in args)
        {
            object value = item.Value;
            // The caller's table keeps its int or double values here; iTween also writes the
            // converted float back into the caller's Hashtable.
            if (value is int || value is double) value = System.Convert.ToSingle(value);
            clean[item.Key.ToString().ToLowerInvariant()] = value;
        }
        return clean;
    }

    static float GetFloat(Hashtable args, string key, float fallback)
    {
        return args.Contains(key) ? System.Convert.ToSingle(args[key]) : fallback;
    }

    static bool GetBool(Hashtable args, string key)
    {
        return args.Contains(key) && (bool)args[key];
    }

    // ---- Public calls ----

    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        MoveTo(target, Hash("position", position, "time", time));
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, args, "move", "to");
    }

    public static void MoveBy(GameObject target, Hashtable args)
    {
        Launch(target, args, "move", "by");
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Launch(target, args, "scale", "to");
    }

    public static void ScaleBy(GameObject target, Hashtable args)
    {
        Launch(target, args, "scale", "by");
    }

    /// <summary>Sets the given scale at once and tweens back to the current one.</summary>
    public static void ScaleFrom(GameObject target, Hashtable args)
    {
        args = CleanArgs(args);
        Vector3 original = target.transform.localScale;
        Vector3 from = original;
        if (args.Contains("scale")) from = (Vector3)args["scale"];
        from.x = GetFloat(args, "x", from.x);
        from.y = GetFloat(args, "y", from.y);
        from.z = GetFloat(args, "z", from.z);
        target.transform.localScale = from;
        args.Remove("x");
        args.Remove("y");
        args.Remove("z");
        args["scale"] = original;
        Launch(target, args, "scale", "to");
    }

    public static void RotateBy(GameObject target, Vector3 amount, float time)
    {
        RotateBy(target, Hash("amount", amount, "time", time));
    }

    /// <summary>Amounts are in whole turns (1 = 360 degrees).</summary>
    public static void RotateBy(GameObject target, Hashtable args)
    {
        Launch(target, args, "rotate", "by");
    }

    public static void PunchScale(GameObject target, Vector3 amount, float time)
    {
        Launch(target, Hash("amount", amount, "time", time), "punch", "scale");
    }

    /// <summary>Tweens the renderer's material colour of the target and of its children (linear by default).</summary>
    public static void ColorTo(GameObject target, Hashtable args)
    {
        args = CleanArgs(args);
        if (!args.Contains("includechildren") || (bool)args["includechildren"])
        {
            for (int i = 0; i < target.transform.childCount; ++i)
            {
                Hashtable childArgs = (Hashtable)args.Clone();
                childArgs["ischild"] = true;
                ColorTo(target.transform.GetChild(i).gameObject, childArgs);
            }
        }
        if (!args.Contains("easetype")) args["easetype"] = EaseType.linear;
        Launch(target, args, "color", "to");
    }

    /// <summary>Moves the target one frame's step towards the position (call it every frame; no component).</summary>
    public static void MoveUpdate(GameObject target, Vector3 position, float time)
    {
        float smoothTime = time * 0.05f;
        Vector3 current = target.transform.position;
        target.transform.position = new Vector3(
            DampStep(current.x, position.x, smoothTime),
            DampStep(current.y, position.y, smoothTime),
            DampStep(current.z, position.z, smoothTime));
    }

    public static void Stop(GameObject target)
    {
        foreach (iTween tween in target.GetComponents<iTween>()) tween.Dispose();
    }

    public static void Pause(GameObject target)
    {
        foreach (iTween tween in target.GetComponents<iTween>()) tween.enabled = false;
    }

    public static void Resume(GameObject target)
    {
        foreach (iTween tween in target.GetComponents<iTween>()) tween.enabled = true;
    }

    // ---- The tween ----

    static void Launch(GameObject target, Hashtable args, string type, string method)
    {
        args = CleanArgs(args);
        iTween tween = target.AddComponent<iTween>();
        tween.mType = type;
        tween.mMethod = method;
        tween.mArgs = args;
        tween.mTime = GetFloat(args, "time", 1f);
        tween.mDelay = GetFloat(args, "delay", 0f);
        tween.mEase = EaseType.easeOutExpo;
        if (args.Contains("easetype"))
        {
            object ease = args["easetype"];
            // An unknown ease name throws from Enum.Parse here; iTween logs a warning and falls
            // back to its default ease.
            tween.mEase = ease is string ? (EaseType)System.Enum.Parse(typeof(EaseType), (string)ease, true) : (EaseType)ease;
        }
        if (type == "punch") tween.mEase = EaseType.punch;
        tween.mLoop = LoopType.none;
        if (args.Contains("looptype"))
        {
            object loop = args["looptype"];
            // An unknown loop name likewise throws here, where iTween warns and uses none.
            tween.mLoop = loop is string ? (LoopType)System.Enum.Parse(typeof(LoopType), (string)loop, true) : (LoopType)loop;
        }
        tween.mRealTime = GetBool(args, "ignoretimescale");
        tween.mLocal = GetBool(args, "islocal");
        tween.mDelayLeft = tween.mDelay;
        tween.mLastRealTime = Time.realtimeSinceStartup;
    }

    void OnEnable()
    {
        mLastRealTime = Time.realtimeSinceStartup;
    }

    void Update()
    {
        if (mDone) return;
        if (mArgs == null)
        {
            Dispose();
            return;
        }

        float now = Time.realtimeSinceStartup;
        // A real-time step is clamped to at most one second here; iTween adds the whole real-time
        // gap since the last frame.
        float dt = mRealTime ? Mathf.Clamp(now - mLastRealTime, 0f, 1f) : Time.deltaTime;
        mLastRealTime = now;

        if (mDelayLeft > 0f)
        {
            mDelayLeft -= dt;
            return;
        }
        if (!mStarted)
        {
            mStarted = true;
            Callback("onstart");
            if (mDone) return;
            if (!mLooped)
            {
                StopOthers();
                GenerateTargets();
            }
        }

        mRunning += dt;
        if (mRunning >= mTime)
        {
            Complete();
            return;
        }
        float p = mRunning / mTime;
        Apply(mReverse ? 1f - p : p);
    }

    // A newer tween of the same kind replaces the running one.
    void StopOthers()
    {
        foreach (iTween other in GetComponents<iTween>())
        {
            // A running tween with identical arguments is also disposed here; iTween instead
            // disposes the new tween and keeps the running one when every argument matches.
            if (other != this && !other.mDone && other.mStarted && other.mType == mType && other.mMethod == mMethod)
                other.Dispose();
        }
    }

    void GenerateTargets()
    {
        Transform t = transform;
        mLast = Vector3.zero;
        switch (mType + mMethod)
        {
            case "moveto":
                mFrom = mLocal ? t.localPosition : t.position;
                mTo = mArgs.Contains("position") ? (Vector3)mArgs["position"] : mFrom;
                mTo = Axes(mTo, Vector3.zero, false);
                break;
            case "moveby":
                mFrom = Vector3.zero;
                mTo = mArgs.Contains("amount") ? (Vector3)mArgs["amount"] : Axes(Vector3.zero, Vector3.zero, false);
                break;
            case "scaleto":
                mFrom = t.localScale;
                mTo = mArgs.Contains("scale") ? (Vector3)mArgs["scale"] : mFrom;
                mTo = Axes(mTo, Vector3.zero, false);
                break;
            case "scaleby":
                mFrom = t.localScale;
                mTo = mArgs.Contains("amount") ? Vector3.Scale(mFrom, (Vector3)mArgs["amount"]) : Axes(mFrom, mFrom, true);
                break;
            case "rotateby":
                mFrom = Vector3.zero;
                mTo = (mArgs.Contains("amount") ? (Vector3)mArgs["amount"] : Axes(Vector3.zero, Vector3.zero, false)) * 360f;
                break;
            case "punchscale":
                mFrom = t.localScale;
                mTo = (Vector3)mArgs["amount"];
                break;
            case "colorto":
                Material mat = TargetMaterial();
                mColorFrom = mat != null ? mat.color : Color.white;
                mColorTo = mArgs.Contains("color") ? (Color)mArgs["color"] : mColorFrom;
                mColorTo.r = GetFloat(mArgs, "r", mColorTo.r);
                mColorTo.g = GetFloat(mArgs, "g", mColorTo.g);
                mColorTo.b = GetFloat(mArgs, "b", mColorTo.b);
                mColorTo.a = GetFloat(mArgs, "a", mColorTo.a);
                break;
        }
        if (mArgs.Contains("speed") && mType != "color" && mType != "punch")
        {
            float distance = (mTo - mFrom).magnitude;
            mTime = distance / GetFloat(mArgs, "speed", 1f);
        }
    }

    Material TargetMaterial()
    {
        Renderer r = renderer;
        return r != null ? r.material : null;
    }

    // The x, y, z arguments: replace the vector's axes, or multiply the base's axes.
    Vector3 Axes(Vector3 v, Vector3 baseValue, bool multiply)
    {
        if (mArgs.Contains("x")) v.x = multiply ? baseValue.x * GetFloat(mArgs, "x", 1f) : GetFloat(mArgs, "x", 0f);
        if (mArgs.Contains("y")) v.y = multiply ? baseValue.y * GetFloat(mArgs, "y", 1f) : GetFloat(mArgs, "y", 0f);
        if (mArgs.Contains("z")) v.z = multiply ? baseValue.z * GetFloat(mArgs, "z", 1f) : GetFloat(mArgs, "z", 0f);
        return v;
    }

    void Apply(float p)
    {
        Transform t = transform;
        if (mType == "punch")
        {
            t.localScale = mFrom + new Vector3(Punch(mTo.x, p), Punch(mTo.y, p), Punch(mTo.z, p));
            return;
        }
        float f = Ease(mEase, p);
        if (mType == "color")
        {
            Material mat = TargetMaterial();
            if (mat != null) mat.color = mColorFrom * (1f - f) + mColorTo * f;
            return;
        }
        // This form lands exactly on both ends.
        Vector3 value = mFrom * (1f - f) + mTo * f;
        switch (mType + mMethod)
        {
            case "moveto":
                if (mLocal) t.localPosition = value;
                else t.position = value;
                break;
            case "moveby":
                t.Translate(value - mLast);
                break;
            case "scaleto":
            case "scaleby":
                t.localScale = value;
                break;
            case "rotateby":
                t.Rotate(value - mLast);
                break;
        }
        mLast = value;
    }

    void Complete()
    {
        Apply(mReverse ? 0f : 1f);
        if (mLoop == LoopType.none)
        {
            Dispose();
        }
        else
        {
            if (mLoop == LoopType.loop) Apply(0f);
            else mReverse = !mReverse;
            mRunning = 0f;
            mDelayLeft = mDelay;
            mStarted = false;
            mLooped = true;
        }
        Callback("oncomplete");
    }

    void Dispose()
    {
        mDone = true;
        Destroy(this);
    }

    // Sends the named callback message to its target (the tweened object by default); children of a ColorTo send none.
    void Callback(string name)
    {
        if (mArgs.Contains("ischild") || !mArgs.Contains(name)) return;
        string method = mArgs[name] as string;
        if (method == null) return;
        GameObject target = mArgs.Contains(name + "target") ? mArgs[name + "target"] as GameObject : gameObject;
        if (target == null) return;
        if (mArgs.Contains(name + "params")) target.SendMessage(method, mArgs[name + "params"], SendMessageOptions.DontRequireReceiver);
        else target.SendMessage(method, SendMessageOptions.DontRequireReceiver);
    }

    // ---- Curves ----

    /// <summary>The eased fraction (0 at 0, 1 at 1) of the linear fraction t.</summary>
    static float Ease(EaseType ease, float t)
    {
        const float s = 1.70158f;
        switch (ease)
        {
            case EaseType.easeInCirc:
                return 1f - Mathf.Sqrt(1f - t * t);
            case EaseType.easeOutCirc:
                t -= 1f;
                return Mathf.Sqrt(1f - t * t);
            case EaseType.easeInOutCubic:
                t *= 2f;
                if (t < 1f) return 0.5f * t * t * t;
                t -= 2f;
                return 0.5f * (t * t * t + 2f);
            case EaseType.easeOutQuint:
                t -= 1f;
                return t * t * t * t * t + 1f;
            case EaseType.easeInOutSine:
                return -0.5f * (Mathf.Cos(Mathf.PI * t) - 1f);
            case EaseType.easeOutExpo:
                return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
            case EaseType.easeOutBounce:
                return Bounce(t);
            case EaseType.easeInBack:
                return t * t * ((s + 1f) * t - s);
            case EaseType.easeOutBack:
                t -= 1f;
                return t * t * ((s + 1f) * t + s) + 1f;
            case EaseType.easeInOutBack:
                {
                    float s2 = s * 1.525f;
                    t *= 2f;
                    if (t < 1f) return 0.5f * (t * t * ((s2 + 1f) * t - s2));
                    t -= 2f;
                    return 0.5f * (t * t * ((s2 + 1f) * t + s2) + 2f);
                }
            default:
                return t;
        }
    }

    static float Bounce(float t)
    {
        if (t < 1f / 2.75f) return 7.5625f * t * t;
        if (t < 2f / 2.75f)
        {
            t -= 1.5f / 2.75f;
            return 7.5625f * t * t + 0.75f;
        }
        if (t < 2.5f / 2.75f)
        {
            t -= 2.25f / 2.75f;
            return 7.5625f * t * t + 0.9375f;
        }
        t -= 2.625f / 2.75f;
        return 7.5625f * t * t + 0.984375f;
    }

    // A decaying shake: 0 at both ends, first swing towards the amplitude.
    static float Punch(float amplitude, float t)
    {
        if (t <= 0f || t >= 1f) return 0f;
        const float period = 0.3f;
        return amplitude * Mathf.Pow(2f, -10f * t) * Mathf.Sin(t * 2f * Mathf.PI / period);
    }

    // One frame of a critically damped approach from rest (Unity's SmoothDamp with zero velocity).
    static float DampStep(float current, float target, float smoothTime)
    {
        float dt = Time.deltaTime;
        smoothTime = Mathf.Max(0.0001f, smoothTime);
        float omega = 2f / smoothTime;
        float x = omega * dt;
        float exp = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
        float change = current - target;
        float output = target + (change + omega * change * dt) * exp;
        if ((target - current > 0f) == (output > target)) output = target;
        return output;
    }
}
