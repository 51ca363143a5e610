// Stand-in for Unity's Random: Range and value from one seeded generator (EngineHost.Reset reseeds it).
namespace UnityEngine
{
    public static class Random
    {
        /// <summary>
        /// Seeded with 0; Unity seeds randomly at startup.
        /// </summary>
        private static System.Random s_random = new System.Random(0);
        private static int s_seed;

        public static int seed
        {
            get { return s_seed; }
            set { s_seed = value; s_random = new System.Random(value); }
        }

        public static float Range(float min, float max)
        {
            // Never returns max; Unity's float Range includes it.
            return min + (float)s_random.NextDouble() * (max - min);
        }

        public static int Range(int min, int max)
        {
            return max <= min ? min : s_random.Next(min, max);
        }

        public static float value { get { return (float)s_random.NextDouble(); } }

        public static Vector2 insideUnitCircle
        {
            get
            {
                while (true)
                {
                    Vector2 v = new Vector2(Range(-1f, 1f), Range(-1f, 1f));
                    if (v.sqrMagnitude <= 1f)
                    {
                        return v;
                    }
                }
            }
        }
    }
}
