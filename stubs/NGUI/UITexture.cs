// Stand-in for NGUI's UITexture: a widget drawing one texture; keeps its material.
using UnityEngine;

public class UITexture : UIWidget
{
    [SerializeField] Material mMat;

    public Material material
    {
        get { return mMat; }
        set { mMat = value; }
    }
}
