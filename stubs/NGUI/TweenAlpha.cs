// Stand-in for NGUI's TweenAlpha: tweens the alpha of the widget on the object (or its first child widget).
using UnityEngine;

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    UIWidget mWidget;

    public float alpha
    {
        get
        {
            if (mWidget == null) mWidget = GetComponentInChildren<UIWidget>();
            return mWidget != null ? mWidget.alpha : 0f;
        }
        set
        {
            if (mWidget == null) mWidget = GetComponentInChildren<UIWidget>();
            if (mWidget != null) mWidget.alpha = value;
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        alpha = from * (1f - factor) + to * factor;
    }
}
