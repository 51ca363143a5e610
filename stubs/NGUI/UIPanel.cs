// Stand-in for NGUI's UIPanel: keeps its clip rectangle (centre x, y, width, height).
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    [SerializeField] Vector4 mClipRange = Vector4.zero;

    public Vector4 clipRange
    {
        get { return mClipRange; }
        set { mClipRange = value; }
    }
}
