// Stand-in for Unity's Animation, AnimationState, AnimationClip, WrapMode, PlayMode and QueueMode:
// nothing moves; which clips play, their speed and time (advanced by game time while playing),
// and queued clips starting when the one before ends.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode
    {
        Default = 0,
        Once = 1,
        Clamp = 1,
        Loop = 2,
        PingPong = 4,
        ClampForever = 8
    }

    public enum PlayMode
    {
        StopSameLayer = 0,
        StopAll = 4
    }

    public enum QueueMode
    {
        CompleteOthers = 0,
        PlayNow = 2
    }

    public class AnimationClip : Object
    {
        /// <summary>
        /// The length is settable here and is 1 s by default; in Unity a clip's length is read-only
        /// and comes from its keys.
        /// </summary>
        [SerializeField] private float m_length = 1f;
        [SerializeField] private WrapMode m_wrapMode;

        public float length { get { return m_length; } set { m_length = value; } }
        public WrapMode wrapMode { get { return m_wrapMode; } set { m_wrapMode = value; } }
    }

    public class AnimationState
    {
        internal bool m_playing;

        /// <summary>
        /// This constructor is public here, while in Unity only the Animation component creates
        /// states.
        /// </summary>
        public AnimationState(string name, AnimationClip clip)
        {
            this.name = name;
            this.clip = clip;
            speed = 1f;
            weight = 1f;
            wrapMode = clip != null ? clip.wrapMode : WrapMode.Default;
        }

        public string name { get; set; }
        public AnimationClip clip { get; private set; }
        public float speed { get; set; }
        public float time { get; set; }
        public float weight { get; set; }
        public bool enabled { get { return m_playing; } set { m_playing = value; } }
        public WrapMode wrapMode { get; set; }

        // The clip's length; 1 s when the host gave no clip.
        public float length { get { return clip != null ? clip.length : 1f; } }

        public float normalizedTime
        {
            get { return length > 0f ? time / length : 0f; }
            set { time = value * length; }
        }
    }

    public class Animation : Behaviour
    {
        [SerializeField] private AnimationClip m_clip;
        [SerializeField] private List<AnimationClip> m_clips = new List<AnimationClip>();
        [SerializeField] private List<string> m_clipNames = new List<string>();
        [SerializeField] private WrapMode m_wrapMode;
        [SerializeField] private bool m_playAutomatically = true;

        private Dictionary<string, AnimationState> m_states;
        private List<string> m_queue = new List<string>();
        private float m_lastTime = -1f;

        // The default clip, played by Play().
        public AnimationClip clip { get { return m_clip; } set { m_clip = value; } }
        public WrapMode wrapMode { get { return m_wrapMode; } set { m_wrapMode = value; } }
        /// <summary>
        /// The flag is only stored: nothing here plays the default clip when the object starts,
        /// unlike Unity, which does when this is true.
        /// </summary>
        public bool playAutomatically { get { return m_playAutomatically; } set { m_playAutomatically = value; } }

        // States are made on first use: a name without a clip gets a 1 s state.
        public AnimationState this[string name]
        {
            // An unknown name creates and keeps a new 1 s state here, where Unity's indexer gives
            // null.
            get
            {
                Advance();
                return State(name);
            }
        }

        public bool isPlaying
        {
            get
            {
                Advance();
                foreach (AnimationState s in States().Values)
                {
                    if (s.m_playing) return true;
                }
                return false;
            }
        }

        public int GetClipCount() { return m_clips.Count; }

        public AnimationClip GetClip(string name)
        {
            int i = m_clipNames.IndexOf(name);
            return i >= 0 ? m_clips[i] : null;
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            int i = m_clipNames.IndexOf(newName);
            if (i >= 0)
            {
                m_clips[i] = clip;
            }
            else
            {
                m_clipNames.Add(newName);
                m_clips.Add(clip);
            }
            States()[newName] = new AnimationState(newName, clip);
        }

        public bool IsPlaying(string name)
        {
            Advance();
            AnimationState s;
            return States().TryGetValue(name, out s) && s.m_playing;
        }

        public bool Play() { return Play(PlayMode.StopSameLayer); }

        public bool Play(PlayMode mode)
        {
            string name = DefaultName();
            return name != null && Play(name, mode);
        }

        public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }

        /// <summary>
        /// This always returns true and makes a state for any name, where Unity returns false when
        /// the name has no clip. The mode is not read, so every other clip stops.
        /// </summary>
        public bool Play(string animation, PlayMode mode)
        {
            Advance();
            m_queue.Clear();
            StartOnly(animation);
            return true;
        }

        /// <summary>
        /// There is no blending: the clip switches at once and fadeLength is ignored, where Unity
        /// fades the weights over that time.
        /// </summary>
        public void CrossFade(string animation) { Play(animation); }
        public void CrossFade(string animation, float fadeLength) { Play(animation); }
        public void CrossFade(string animation, float fadeLength, PlayMode mode) { Play(animation, mode); }

        public AnimationState PlayQueued(string animation) { return PlayQueued(animation, QueueMode.CompleteOthers); }

        /// <summary>
        /// This returns the shared state of that name, where Unity's PlayQueued returns a separate
        /// copy of the state for the queued play.
        /// </summary>
        public AnimationState PlayQueued(string animation, QueueMode queue)
        {
            Advance();
            if (queue == QueueMode.PlayNow || !AnyPlaying())
            {
                StartOnly(animation);
            }
            else
            {
                m_queue.Add(animation);
            }
            return State(animation);
        }

        public AnimationState CrossFadeQueued(string animation) { return PlayQueued(animation); }
        public AnimationState CrossFadeQueued(string animation, float fadeLength) { return PlayQueued(animation); }
        public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue) { return PlayQueued(animation, queue); }

        // Stops every clip and rewinds it.
        public void Stop()
        {
            Advance();
            m_queue.Clear();
            foreach (AnimationState s in States().Values)
            {
                s.m_playing = false;
                s.time = 0f;
            }
        }

        public void Stop(string name)
        {
            Advance();
            AnimationState s;
            if (States().TryGetValue(name, out s))
            {
                s.m_playing = false;
                s.time = 0f;
            }
        }

        public void Rewind()
        {
            foreach (AnimationState s in States().Values) s.time = 0f;
        }

        Dictionary<string, AnimationState> States()
        {
            if (m_states == null)
            {
                m_states = new Dictionary<string, AnimationState>();
                for (int i = 0; i < m_clipNames.Count; i++)
                {
                    m_states[m_clipNames[i]] = new AnimationState(m_clipNames[i], m_clips[i]);
                }
                if (m_clip != null && !m_states.ContainsKey(m_clip.name))
                {
                    m_states[m_clip.name] = new AnimationState(m_clip.name, m_clip);
                }
            }
            return m_states;
        }

        AnimationState State(string name)
        {
            AnimationState s;
            if (!States().TryGetValue(name, out s))
            {
                s = new AnimationState(name, null);
                m_states[name] = s;
            }
            return s;
        }

        string DefaultName()
        {
            if (m_clip != null) return m_clip.name;
            if (m_clipNames.Count > 0) return m_clipNames[0];
            return null;
        }

        bool AnyPlaying()
        {
            foreach (AnimationState s in States().Values)
            {
                if (s.m_playing) return true;
            }
            return false;
        }

        void StartOnly(string animation)
        {
            foreach (AnimationState other in States().Values)
            {
                if (other.m_playing && other.name != animation) other.time = 0f;
                other.m_playing = false;
            }
            AnimationState s = State(animation);
            if (!s.m_playing && s.time >= s.length && Ends(s)) s.time = 0f;
            s.m_playing = true;
        }

        WrapMode EffectiveWrap(AnimationState s)
        {
            return s.wrapMode != WrapMode.Default ? s.wrapMode : m_wrapMode;
        }

        bool Ends(AnimationState s)
        {
            WrapMode mode = EffectiveWrap(s);
            return mode == WrapMode.Default || mode == WrapMode.Once;
        }

        // Brings the playing clips up to the current game time (only while this component is
        // enabled on an active object); a clip that plays once stops and rewinds at its end, and
        // then the next queued clip starts.
        void Advance()
        {
            // Clips move only when a member calls this, catching up from the previous call, so
            // game time before the first call is never counted; Unity advances clips every frame.
            float now = Time.time;
            float dt = m_lastTime >= 0f && now > m_lastTime ? now - m_lastTime : 0f;
            m_lastTime = now;
            if (dt <= 0f || !enabled || !gameObject.activeInHierarchy) return;
            while (dt > 0f)
            {
                AnimationState ending = null;
                float used = dt;
                foreach (AnimationState s in States().Values)
                {
                    if (!s.m_playing) continue;
                    if (Ends(s) && s.speed > 0f)
                    {
                        float left = (s.length - s.time) / s.speed;
                        if (left <= used) { used = Mathf.Max(left, 0f); ending = s; }
                    }
                }
                foreach (AnimationState s in States().Values)
                {
                    if (s.m_playing) s.time += used * s.speed;
                }
                dt -= used;
                if (ending == null) break;
                ending.m_playing = false;
                ending.time = 0f;
                if (m_queue.Count > 0 && !AnyPlaying())
                {
                    string next = m_queue[0];
                    m_queue.RemoveAt(0);
                    StartOnly(next);
                }
                else if (!AnyPlaying())
                {
                    break;
                }
            }
        }
    }
}
