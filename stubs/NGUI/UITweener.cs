// Stand-in for NGUI's UITweener: the base of the Tween* components. Moves its factor from 0 to 1
// over duration (after delay), frame by frame, then raises onFinished (style Once).
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Style
    {
        Once,
        Loop,
        PingPong,
    }

    public delegate void OnFinished(UITweener tween);

    public OnFinished onFinished;
    public Style style = Style.Once;
    public bool ignoreTimeScale = true;
    public float delay = 0f;
    public float duration = 1f;

    float mAmountPerDelta = 1f;
    float mFactor = 0f;
    bool mStarted = false;
    float mDelayLeft = 0f;
    float mLastRealTime = 0f;

    float amountPerDelta
    {
        get
        {
            float speed = duration > 0f ? 1f / duration : 1000f;
            return mAmountPerDelta < 0f ? -speed : speed;
        }
    }

    void OnEnable()
    {
        mLastRealTime = Time.realtimeSinceStartup;
    }

    void Update()
    {
        float now = Time.realtimeSinceStartup;
        float delta = ignoreTimeScale ? Mathf.Clamp(now - mLastRealTime, 0f, 1f) : Time.deltaTime;
        mLastRealTime = now;

        if (!mStarted)
        {
            mStarted = true;
            mDelayLeft = delay;
        }
        if (mDelayLeft > 0f)
        {
            mDelayLeft -= delta;
            return;
        }

        mAmountPerDelta = amountPerDelta;
        mFactor += mAmountPerDelta * delta;

        if (style == Style.Loop)
        {
            if (mFactor > 1f) mFactor -= Mathf.Floor(mFactor);
        }
        else if (style == Style.PingPong)
        {
            if (mFactor > 1f)
            {
                mFactor = 1f - (mFactor - Mathf.Floor(mFactor));
                mAmountPerDelta = -mAmountPerDelta;
            }
            else if (mFactor < 0f)
            {
                mFactor = -mFactor;
                mFactor -= Mathf.Floor(mFactor);
                mAmountPerDelta = -mAmountPerDelta;
            }
        }

        if (style == Style.Once && (mFactor > 1f || mFactor < 0f))
        {
            mFactor = Mathf.Clamp01(mFactor);
            Sample(mFactor, true);
            // Disabled before the handlers run, so a handler may start this tweener again.
            enabled = false;
            if (onFinished != null) onFinished(this);
        }
        else
        {
            Sample(mFactor, false);
        }
    }

    public void Sample(float factor, bool isFinished)
    {
        OnUpdate(Mathf.Clamp01(factor), isFinished);
    }

    /// <summary>Plays forward (factor towards 1) or in reverse (towards 0).</summary>
    public void Play(bool forward)
    {
        mAmountPerDelta = forward ? Mathf.Abs(amountPerDelta) : -Mathf.Abs(amountPerDelta);
        mLastRealTime = Time.realtimeSinceStartup;
        enabled = true;
    }

    /// <summary>Back to the start of the current direction, delay included.</summary>
    public void Reset()
    {
        mStarted = false;
        mFactor = mAmountPerDelta < 0f ? 1f : 0f;
        Sample(mFactor, false);
    }

    protected abstract void OnUpdate(float factor, bool isFinished);

    /// <summary>Adds the tweener to the object, or reuses the one there, set to play once forward from the start.</summary>
    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null) comp = go.AddComponent<T>();
        comp.mStarted = false;
        comp.duration = duration;
        comp.mFactor = 0f;
        comp.mAmountPerDelta = Mathf.Abs(comp.mAmountPerDelta);
        comp.style = Style.Once;
        comp.mLastRealTime = Time.realtimeSinceStartup;
        comp.enabled = true;
        return comp;
    }
}
