// Stand-in for Unity's ParticleSystem: no particles; emission rate and playing state.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        [SerializeField] private float m_emissionRate = 10f;
        private bool m_isPlaying;

        public float emissionRate { get { return m_emissionRate; } set { m_emissionRate = value; } }
        public bool isPlaying { get { return m_isPlaying; } }

        public void Play() { m_isPlaying = true; }
        public void Stop() { m_isPlaying = false; }
        public void Clear() { }
    }
}
