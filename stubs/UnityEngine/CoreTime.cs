// Stand-in for Unity's Time: the clock the host's frames drive (scaled and unscaled).
namespace UnityEngine
{
    public static class Time
    {
        internal static double s_time;
        internal static double s_unscaledTime;
        internal static double s_fixedTime;
        internal static float s_deltaTime;
        internal static float s_unscaledDeltaTime;
        internal static float s_timeScale = 1f;
        internal static float s_fixedDeltaTime = 0.02f;
        internal static int s_frameCount;
        internal static bool s_inFixedStep;

        internal static void ResetState()
        {
            s_time = 0;
            s_unscaledTime = 0;
            s_fixedTime = 0;
            s_deltaTime = 0f;
            s_unscaledDeltaTime = 0f;
            s_timeScale = 1f;
            s_fixedDeltaTime = 0.02f;
            s_frameCount = 0;
            s_inFixedStep = false;
        }

        public static float time { get { return (float)(s_inFixedStep ? s_fixedTime : s_time); } }

        public static float deltaTime { get { return s_inFixedStep ? s_fixedDeltaTime : s_deltaTime; } }

        public static float unscaledDeltaTime { get { return s_unscaledDeltaTime; } }

        public static float unscaledTime { get { return (float)s_unscaledTime; } }

        /// <summary>
        /// Unity reads the real clock here, which moves within a frame; this stub returns the
        /// frame's unscaled time, fixed until the host's next frame.
        /// </summary>
        public static float realtimeSinceStartup { get { return (float)s_unscaledTime; } }

        public static float fixedTime { get { return (float)s_fixedTime; } }

        public static float timeScale
        {
            get { return s_timeScale; }
            set { s_timeScale = value < 0f ? 0f : value; }
        }

        public static float fixedDeltaTime
        {
            get { return s_fixedDeltaTime; }
            set { s_fixedDeltaTime = value; }
        }

        public static int frameCount { get { return s_frameCount; } }
    }
}
