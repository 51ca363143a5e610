// Stand-in for NGUI's UISprite and UISlicedSprite: sprite widgets; keep their sprite name.
using UnityEngine;

public class UISprite : UIWidget
{
    public enum Type
    {
        Simple,
        Sliced,
        Tiled,
        Filled,
    }

    [SerializeField] string mSpriteName = "";

    public virtual Type type { get { return Type.Simple; } }

    public string spriteName
    {
        get { return mSpriteName; }
        set { mSpriteName = value; }
    }
}

public class UISlicedSprite : UISprite
{
    public override Type type { get { return Type.Sliced; } }
}
