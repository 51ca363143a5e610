/*
 * Each frame sets the object's tint from its x scale, so the helmet grows more transparent as it
 * scales up.
 */
using UnityEngine;
using com.prime31;

public class MagnetHelmet : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }
    void Update()
    {
        // Scale 0.5 gives alpha 0.125; at 0.1 or below, alpha is zero.
        if (gameObject.transform.localScale.x > 0.1f)
        {
            gameObject.renderer.material.SetColor("_TintColor", 
                                                  new Color(0.5f,0.5f,0.5f,(1f-gameObject.transform.localScale.x)*0.25f));
        }
        else
        {
            gameObject.renderer.material.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, 0f));
        }
    }

}
