/*
 * Cycles a renderer through a list of materials without end, showing each for its time plus a
 * random extra up to its variation. The loop starts after a random delay of up to
 * m_initDelayVariation. A missing or empty list does nothing.
 */
using System;
using System.Collections;
using UnityEngine;

public class TextureFlipper : MonoBehaviour
{
    [SerializeField]
    private float m_initDelayVariation;
    [SerializeField]
    private Renderer m_renderer;
    [SerializeField]
    private TextureData[] m_textureData;

    private void Start()
    {
        StartCoroutine(Flip());
    }

    private IEnumerator Flip()
    {
        if (m_textureData != null && m_textureData.Length > 0)
        {
            yield return new WaitForSeconds(UnityEngine.Random.Range(0f, m_initDelayVariation));
            int index = 0;
            while (true)
            {
                // Wraps back to the first entry after the last one.
                if (index >= m_textureData.Length)
                {
                    index = 0;
                }
                TextureData data = m_textureData[index];
                float variation = UnityEngine.Random.Range(0f, data.variation);
                m_renderer.material = data.material;
                // Each material is held for at least 0.1 s, even when time plus variation is zero
                // or negative.
                yield return new WaitForSeconds(Mathf.Max(0.1f, data.time + variation));
                index++;
            }
        }
    }

    [Serializable]
    public class TextureData
    {
        public Material material;
        public float time;
        public float variation;
    }
}
