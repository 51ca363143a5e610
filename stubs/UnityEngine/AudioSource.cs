// Stand-in for Unity's AudioSource, AudioClip and AudioListener: no sound; plain playing state.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        [SerializeField] private float m_length;

        public float length { get { return m_length; } set { m_length = value; } }
    }

    public class AudioSource : Behaviour
    {
        [SerializeField] private AudioClip m_clip;
        [SerializeField] private float m_volume = 1f;
        [SerializeField] private float m_pitch = 1f;
        [SerializeField] private bool m_loop;
        [SerializeField] private bool m_mute;
        private bool m_isPlaying;

        public AudioClip clip { get { return m_clip; } set { m_clip = value; } }
        public float volume { get { return m_volume; } set { m_volume = Mathf.Clamp01(value); } }
        public float pitch { get { return m_pitch; } set { m_pitch = value; } }
        public bool loop { get { return m_loop; } set { m_loop = value; } }
        public bool mute { get { return m_mute; } set { m_mute = value; } }

        // True from Play until Stop or Pause; clips never end by themselves here.
        public bool isPlaying { get { return m_isPlaying; } }

        public void Play() { m_isPlaying = true; }
        /// <summary>
        /// The delay is ignored and the source counts as playing at once; in Unity the delay is in
        /// samples.
        /// </summary>
        public void Play(ulong delay) { m_isPlaying = true; }
        public void Stop() { m_isPlaying = false; }
        public void Pause() { m_isPlaying = false; }

        public void PlayOneShot(AudioClip clip) { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
    }

    public class AudioListener : Behaviour
    {
        static float s_volume = 1f;

        public static bool pause;
        public static float volume { get { return s_volume; } set { s_volume = value; } }

        internal static void ResetState()
        {
            pause = false;
            s_volume = 1f;
        }
    }
}
