/*
 * Plays a splat animation and fades the tint alpha of every child mesh from 0.5 to 0 over five
 * seconds, then hides the animation object. Calling Splat again restarts the fade from the
 * beginning.
 */
using System.Collections;
using UnityEngine;

public class InkSplat : MonoBehaviour
{
    private const string kSplatAnimName         = "Take 001";
    private const float  kLerpTime              = 5.0f;
    private const float  kStartValue            = 0.5f;
    private const float  kEndValue              = 0.0f;
    private const string kMaterialColorName     = "_TintColor";

    [SerializeField] private Animation m_animation;

    private MeshRenderer[] m_meshRenderers;

    void Awake()
    {
        m_meshRenderers = GetComponentsInChildren<MeshRenderer>();
        if (m_animation != null)
        {
            m_animation.gameObject.SetActive(false);
        }
        else
        {
            Debug.LogError("Missing reference to ink spat's animation.");
        }
    }

    public void Splat()
    {
        // Stopping the running fade first keeps two loops from writing alpha at the same time.
        StopAllCoroutines();
        StartCoroutine(LerpAlpha());
    }

    private IEnumerator LerpAlpha()
    {
        if (m_animation != null)
        {
            // Stopping before playing rewinds the clip, so a repeated splat starts from its first
            // frame.
            m_animation.Stop(kSplatAnimName);
            m_animation.gameObject.SetActive(true);
            m_animation.Play(kSplatAnimName);
        }

        if (m_meshRenderers != null)
        {
            float startTime = Time.time;
            float lerpTime = 0.0f;

            while (lerpTime <= kLerpTime)
            {
                float alpha = Mathf.Lerp(kStartValue, kEndValue, lerpTime / kLerpTime);
                foreach (MeshRenderer rend in m_meshRenderers)
                {
                    // Reading material gives each renderer its own material instance, so the tint
                    // change affects only this splat.
                    Color c = rend.material.GetColor(kMaterialColorName);
                    c.a = alpha;
                    rend.material.SetColor(kMaterialColorName, c);
                }

                yield return null;
                // Time since the first frame drives the fade; after 2.5 seconds the alpha is 0.25.
                lerpTime = Time.time - startTime;
            }
        }
        if (m_animation != null)
        {
            m_animation.gameObject.SetActive(false);
        }
    }
}
