// Stand-in for the Unity engine: Application. Data folders come from a setting (env UNITY_DATA_DIR,
// default the folder UnityData under the working directory): persistentDataPath = <dir>/persistent,
// temporaryCachePath = <dir>/cache, dataPath = <dir>/data, streamingAssetsPath = <dataPath>/StreamingAssets.
// platform comes from env UNITY_PLATFORM (a RuntimePlatform name), default the machine this runs on.
// LoadLevel/LoadLevelAsync load a scene at the start of the next frame (PlayerLoop).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public sealed class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        internal static bool s_Quit;
        internal static string s_LoadedLevelName = "";
        static readonly List<LogCallback> s_LogCallbacks = new List<LogCallback>();
        [ThreadStatic] static bool s_InCallback;

        static string Root
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("UNITY_DATA_DIR");
                if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Directory.GetCurrentDirectory(), "UnityData");
                return Path.GetFullPath(dir);
            }
        }

        static string Folder(string sub)
        {
            string path = Path.Combine(Root, sub);
            Directory.CreateDirectory(path);
            return path;
        }

        public static string persistentDataPath => Folder("persistent");
        public static string temporaryCachePath => Folder("cache");
        public static string dataPath => Folder("data");
        public static string streamingAssetsPath => Path.Combine(dataPath, "StreamingAssets");

        // Where Resources.Load looks: env UNITY_RESOURCES, else the folder Resources next to the running code.
        public static string resourcesRoot
        {
            get
            {
                if (s_ResourcesRoot != null) return s_ResourcesRoot;
                string env = Environment.GetEnvironmentVariable("UNITY_RESOURCES");
                return string.IsNullOrEmpty(env) ? Path.Combine(AppContext.BaseDirectory, "Resources") : env;
            }
            set { s_ResourcesRoot = value; }
        }
        static string s_ResourcesRoot;

        public static RuntimePlatform platform
        {
            get
            {
                string env = Environment.GetEnvironmentVariable("UNITY_PLATFORM");
                if (!string.IsNullOrEmpty(env) && Enum.TryParse(env, out RuntimePlatform p)) return p;
                if (OperatingSystem.IsWindows()) return RuntimePlatform.WindowsPlayer;
                if (OperatingSystem.IsMacOS()) return RuntimePlatform.OSXPlayer;
                return RuntimePlatform.LinuxPlayer;
            }
        }

        /// <summary>
        /// Both are fixed here; Unity's isPlaying is false in the editor outside play mode, and its
        /// isEditor is true inside the editor.
        /// </summary>
        public static bool isPlaying => true;
        public static bool isEditor => false;
        public static int targetFrameRate { get; set; } = -1;

        public static string loadedLevelName => s_LoadedLevelName;

        public static void LoadLevel(string name)
        {
            PlayerLoop.s_PendingScene = name;
            PlayerLoop.s_PendingSceneOp = null;
        }

        public static AsyncOperation LoadLevelAsync(string levelName)
        {
            var op = new AsyncOperation();
            PlayerLoop.s_PendingScene = levelName;
            PlayerLoop.s_PendingSceneOp = op;
            return op;
        }

        // Quitting: every active script gets OnApplicationQuit; the frame loop then stops running frames.
        public static void Quit()
        {
            if (s_Quit) return;
            s_Quit = true;
            PlayerLoop.SendQuit();
        }

        public static bool isQuitting => s_Quit;

        /// <summary>
        /// This only logs the address; Unity's OpenURL hands it to the system, for example opening
        /// a web address in the browser.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);

        public static void RegisterLogCallback(LogCallback handler)
        {
            s_LogCallbacks.Clear();
            if (handler != null) s_LogCallbacks.Add(handler);
        }


        internal static void Dispatch(string condition, string stack, LogType type)
        {
            if (s_InCallback) return;
            s_InCallback = true;
            try
            {
                foreach (LogCallback cb in s_LogCallbacks.ToArray())
                {
                    try { cb(condition, stack, type); }
                    catch (Exception e) { Console.Error.WriteLine(e); }
                }
            }
            finally { s_InCallback = false; }
        }

        internal static void ResetState()
        {
            s_Quit = false;
            s_LoadedLevelName = "";
            s_LogCallbacks.Clear();
        }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13
    }
}
