// custom script to project a somewhat arbitrary plane with images for potential photo display
using UnityEngine;

/// <summary>
/// Sets a texture on a renderer and rescales it so the plane keeps the image's aspect ratio.
/// </summary>
public class PlaneImageShower : MonoBehaviour 
{
	[SerializeField] private Renderer m_imageRenderer = null; 

	private void ShowImage(Texture2D image)
	{
		if(m_imageRenderer != null)
		{
			m_imageRenderer.material.mainTexture = image; 
			
			// fix the aspect ratio
			Vector3 localScaleFix = m_imageRenderer.transform.localScale; 
			// Z is derived from X; a 200x100 image on a plane with x scale 4 gives z 2. A zero
			// image width divides by zero.
			localScaleFix.z = (image.height * localScaleFix.x) / image.width; 
			m_imageRenderer.transform.localScale = localScaleFix; 
		}
	}
	
	private void Awake()
	{
		if(m_imageRenderer == null)
		{
			Debug.LogError("Missing reference to imageRenderer on this PlaneImageShower"); 
		}
	}
}
