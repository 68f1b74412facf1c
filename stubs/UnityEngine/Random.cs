// Stand-in for the Unity engine: Random (uniform numbers; Range max is exclusive for ints, inclusive for floats).
namespace UnityEngine
{
    public sealed class Random
    {
        static readonly System.Random s_rng = new System.Random();

        public static float value => (float)s_rng.NextDouble();

        public static float Range(float min, float max) => min + (float)s_rng.NextDouble() * (max - min);

        public static int Range(int min, int max) => max <= min ? min : s_rng.Next(min, max);

        public static Vector2 insideUnitCircle
        {
            get
            {
                float angle = value * Mathf.PI * 2f, r = Mathf.Sqrt(value);
                return new Vector2(Mathf.Cos(angle) * r, Mathf.Sin(angle) * r);
            }
        }
    }
}
