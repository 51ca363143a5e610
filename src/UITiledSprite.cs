using UnityEngine;

/// <summary>
/// Tiled sprite is a tiled texture that has support for sliced borders.
/// </summary>

[ExecuteInEditMode]
public class UITiledSprite : UISlicedSprite
{
	/// <summary>
	/// Reports the sprite type as Tiled instead of the inherited sliced type.
	/// </summary>
	public override UISprite.Type type { get { return UISprite.Type.Tiled; } }
}
