// Stand-in for the game's servers: the account server and the game server on one loopback port.
// It speaks the client's framing and JSON bodies, keeps a small state for the run and answers the
// login and enter-world requests from that state. It is not the real server's logic.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var settings = Settings.Load(args.Length > 0 ? args[0] : null);
            var server = new Server(settings, Console.Out);
            server.Start();
            Console.WriteLine($"game-server stand-in listening on 127.0.0.1:{server.Port}");
            new ManualResetEvent(false).WaitOne();
            return 0;
        }
    }

    /// <summary>Settings of the stand-in, read from settings.json beside the program (or a path given).</summary>
    public class Settings
    {
        public int port = 4301;
        public string serverName = "Local";
        public string version = "";
        public string resourceVersion = "";
        public long startSceneId = 1001;
        public int startX = 20;
        public int startY = 20;
        /// <summary>The notice the platform greeting (10013) answers with; the login page's notice button shows it.</summary>
        public string notice = "";
        /// <summary>The update text of the server list (10030-10032), which the version-update page shows.</summary>
        public string updateContent = "";
        /// <summary>Where the accounts, characters and quick-login keys are kept across a restart (relative to the settings file); none if empty.</summary>
        public string stateFile = "";
        /// <summary>The meal times (start and end hour, the stand-in's clock, UTC) in which RewardManager's meal prompt comes up.</summary>
        public int[][] mealHours = { new[] { 12, 14 }, new[] { 18, 20 } };

        public static Settings Load(string path)
        {
            path = path ?? Path.Combine(AppContext.BaseDirectory, "settings.json");
            var settings = File.Exists(path) ? JObject.Parse(File.ReadAllText(path)).ToObject<Settings>() : new Settings();
            if (settings.stateFile.Length > 0)
                settings.stateFile = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(path)), settings.stateFile);
            return settings;
        }
    }
}
