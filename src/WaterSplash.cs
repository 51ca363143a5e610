/*
 * Fades the ripple's tint alpha while the splash animation plays, and destroys the object once the
 * animation stops.
 */
using UnityEngine;

public class WaterSplash : MonoBehaviour
{
	private const string kColorProperty = "_TintColor";
    private const string kAnimName = "WaterSplash";

    public Animation m_animation;
    public Renderer m_ripple;

    private float T;

	// Update is called once per frame
	private void Update()
	{
        if(m_animation != null && m_animation.isPlaying)
        {
            T = m_animation[kAnimName].time;
            // Alpha is the fraction of the clip still to play: 0.25s into a 1s clip gives 0.75.
            T = 1 - (T / m_animation[kAnimName].length);
            m_ripple.material.SetColor(kColorProperty, new Color(1, 1, 1, T));
        }
        else
        {
            Destroy(gameObject);
        }
	}
}
