// Stand-in for NGUI's UIButton: enabled state is its collider's; disabled buttons take the disabled colour.
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public GameObject tweenTarget;
    public Color disabledColor = new Color(0.5f, 0.5f, 0.5f, 1f);

    Color mDefaultColor;
    bool mInitDone;

    public bool isEnabled
    {
        get
        {
            Collider col = collider;
            return col != null && col.enabled;
        }
        set
        {
            Collider col = collider;
            if (col == null) return;
            if (col.enabled != value)
            {
                col.enabled = value;
                UpdateColor(value, false);
            }
        }
    }

    /// <summary>Tweens (or sets at once) the target widget to the normal or the disabled colour.</summary>
    public void UpdateColor(bool shouldBeEnabled, bool immediate)
    {
        if (tweenTarget == null) tweenTarget = gameObject;
        UIWidget widget = tweenTarget.GetComponent<UIWidget>();
        if (widget == null) return;
        if (!mInitDone)
        {
            mInitDone = true;
            mDefaultColor = widget.color;
        }
        Color c = shouldBeEnabled ? mDefaultColor : disabledColor;
        if (immediate)
        {
            TweenColor running = tweenTarget.GetComponent<TweenColor>();
            if (running != null) running.enabled = false;
            widget.color = c;
        }
        else
        {
            TweenColor.Begin(tweenTarget, 0.15f, c);
        }
    }
}
