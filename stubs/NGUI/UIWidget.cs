// Stand-in for NGUI's UIWidget: the base of the visible widgets; keeps its colour and alpha.
using UnityEngine;

public abstract class UIWidget : MonoBehaviour
{
    [SerializeField] Color mColor = Color.white;

    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }

    public float alpha
    {
        get { return mColor.a; }
        set { mColor.a = value; }
    }
}
