// Stand-in for the Unity engine: Screen, QualitySettings, SystemInfo, SleepTimeout and Profiler, as
// plain values (a 1280x720 landscape display unless set otherwise; the machine's own name and id).
using System;

namespace UnityEngine
{
    public sealed class Screen
    {
        /// <summary>
        /// In Unity, width and height are read-only and report the real window; here any code can
        /// set them.
        /// </summary>
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
    }

    public enum ScreenOrientation
    {
        Unknown = 0,
        Portrait = 1,
        PortraitUpsideDown = 2,
        LandscapeLeft = 3,
        LandscapeRight = 4,
        AutoRotation = 5
    }

    public sealed class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public sealed class QualitySettings
    {
        public static int vSyncCount { get; set; } = 1;
    }

    public sealed class SystemInfo
    {
        public static string deviceName => Environment.MachineName;
        /// <summary>
        /// In this stub the model is the machine name, not a hardware model as in Unity.
        /// </summary>
        public static string deviceModel => Environment.MachineName;

        public static string deviceUniqueIdentifier
        {
            get
            {
                const string idFile = "/etc/machine-id";
                try { if (System.IO.File.Exists(idFile)) return System.IO.File.ReadAllText(idFile).Trim(); }
                catch (Exception) { }
                return Environment.MachineName;
            }
        }
    }

    public sealed class Profiler
    {
        public static uint usedHeapSize => (uint)Math.Min(uint.MaxValue, GC.GetTotalMemory(false));
    }
}
