/*
 * Scrolls the "_AddedTexture" offset of the shared material leftward in a repeating sweep. Start
 * saves the original offset and zeroes it, and OnDestroy puts it back, since shared material
 * changes reach every renderer using it.
 */
using UnityEngine;

public class AnimateShine : MonoBehaviour
{
	const string _TEXTURE_NAME = "_AddedTexture";
	public float Speed;
	public float WaitTime;
	private float T;
	private Vector2 initialOffset;
	
	public AnimateShine()
	{
	}
	
	void Start ()
	{
    T = 0; 
		initialOffset = renderer.sharedMaterial.GetTextureOffset(_TEXTURE_NAME);
		renderer.sharedMaterial.SetTextureOffset(_TEXTURE_NAME, new Vector2(0.0f, 0.0f));
	}
  
  void OnDestroy () {
    renderer.sharedMaterial.SetTextureOffset(_TEXTURE_NAME, initialOffset);
  }
	
	void Update ()
	{
    T += Time.deltaTime * -Speed;
    // Once T passes minus the texture's x scale, it jumps to WaitTime + 0.5, so every cycle must
    // travel that extra distance first.
    if(T < -1 * renderer.sharedMaterial.GetTextureScale(_TEXTURE_NAME).x)
    {
      T = WaitTime + .5f;
    }
    renderer.sharedMaterial.SetTextureOffset(_TEXTURE_NAME, new Vector2(T, 0));
	}
}
