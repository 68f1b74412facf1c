// Stand-in for the Unity engine: Time, advanced by PlayerLoop.Frame (1/30 s per frame, or the wall
// clock when PlayerLoop.realTime is set).
using System.Diagnostics;

namespace UnityEngine
{
    public sealed class Time
    {
        const float FrameDelta = 1f / 30f;
        static readonly Stopwatch s_Clock = Stopwatch.StartNew();
        static double s_LastReal;
        static float s_Realtime;

        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        internal static float fixedTime;
        internal const float fixedDeltaTime = 0.02f;
        const float maximumDeltaTime = 1f / 3f;
        public static int frameCount { get; private set; }
        /// <summary>
        /// Unity's realtimeSinceStartup always follows the wall clock. In this stub it does so only
        /// when PlayerLoop.realTime is set; otherwise it is the sum of the simulated frame deltas.
        /// </summary>
        public static float realtimeSinceStartup => PlayerLoop.realTime ? (float)s_Clock.Elapsed.TotalSeconds : s_Realtime;

        internal static void Advance(bool real)
        {
            float dt;
            if (real)
            {
                double now = s_Clock.Elapsed.TotalSeconds;
                dt = frameCount == 0 ? FrameDelta : (float)(now - s_LastReal);
                s_LastReal = now;
                if (dt > maximumDeltaTime) dt = maximumDeltaTime;
            }
            else dt = FrameDelta;
            frameCount++;
            s_Realtime += dt;
            deltaTime = dt;
            time += deltaTime;
        }

        internal static void ResetState()
        {
            deltaTime = time = fixedTime = s_Realtime = 0f;
            frameCount = 0;
            s_LastReal = s_Clock.Elapsed.TotalSeconds;
        }
    }
}
