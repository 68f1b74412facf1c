// Stand-in for the platform's native SDK (the Android/iOS side of SDKUtil): answers the static calls
// the game's SDK bridge makes with what a device reports. The server-info XML that the app ships
// comes from a settings file (env SERVERINFO_XML = path) or, by default, points every server at
// 127.0.0.1 (env GAME_SERVER_PORT, default 4301; env GAME_HTTP_URL, default http://127.0.0.1:8080/).
// There is no native login window (login goes through the game's local login page) and no native
// payment: calls the device has nothing to answer for return null. The head image upload picks the
// device's picture and answers, as the native side does, through the callback its Init named.
using System;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;

namespace UnityEngine
{
    public static class NativeSdk
    {
        // The game object (found by its name when Init(objectName, method) is called; the engine's object is
        // renamed later) and the method each native class calls back.
        static readonly System.Collections.Generic.Dictionary<string, (GameObject target, string method)> callbacks = new System.Collections.Generic.Dictionary<string, (GameObject, string)>();

        public static object Call(string javaClass, string method, object[] args)
        {
            switch (method)
            {
                case "Init":
                    if (args.Length > 1)
                        callbacks[javaClass] = (GameObject.Find(args[0] as string), args[1] as string);
                    return null;
                case "startImageUpload":
                    // The picture, as uploaded to the avatar address (the Voice/Url of the server info, HeadImageLogic's
                    // "rs/updown/img_sound"), is named by server and player; its URL is called back (result 1).
                    var voice = System.Text.RegularExpressions.Regex.Match(ServerInfoXml(), "<Voice Url=\"([^\"]*)\"");
                    string url = (voice.Success ? voice.Groups[1].Value : "http://127.0.0.1:4301/") + "rs/updown/img_sound/" + args[0] + "_" + args[1] + ".png";
                    if (callbacks.TryGetValue(javaClass, out var back))
                        back.target?.SendMessage(back.method, "{\"result\":1,\"value\":\"" + url + "\"}");
                    return null;
                case "GetText":
                    return ServerInfoXml();
                case "GetDeviceID":
                    return SystemInfo.deviceUniqueIdentifier;
                case "GetDeviceModule":
                    return Environment.MachineName;
                case "GetVersionSdk":
                    return Environment.OSVersion.Version.Major.ToString();
                case "GetVersionRelease":
                    return Environment.OSVersion.Version.ToString();
                case "GetAppName":
                    var entry = System.Reflection.Assembly.GetEntryAssembly();
                    return entry != null ? entry.GetName().Name : null;
                case "IsConnected":
                    return UpInterfaces().Any();
                case "IsWifi":
                    return UpInterfaces().Any(n => n.NetworkInterfaceType == NetworkInterfaceType.Wireless80211);
                case "getMemory":
                    // Free memory in KB, as the device's memory service reports it.
                    var info = GC.GetGCMemoryInfo();
                    return Math.Max(0L, info.TotalAvailableMemoryBytes - info.MemoryLoadBytes) / 1024;
                default:
                    return null;
            }
        }

        static System.Collections.Generic.IEnumerable<NetworkInterface> UpInterfaces()
        {
            return NetworkInterface.GetAllNetworkInterfaces().Where(n => n.OperationalStatus == OperationalStatus.Up
                || (n.NetworkInterfaceType == NetworkInterfaceType.Loopback && n.OperationalStatus != OperationalStatus.Down));
        }

        static string ServerInfoXml()
        {
            string path = Environment.GetEnvironmentVariable("SERVERINFO_XML");
            if (!string.IsNullOrEmpty(path) && File.Exists(path))
                return File.ReadAllText(path);

            string port = Environment.GetEnvironmentVariable("GAME_SERVER_PORT");
            if (string.IsNullOrEmpty(port)) port = "4301";
            string http = Environment.GetEnvironmentVariable("GAME_HTTP_URL");
            if (string.IsNullOrEmpty(http)) http = "http://127.0.0.1:8080/";
            return "<serverInfos current=\"ZALMERIO_INNER\">\n"
                + "  <node name=\"ZALMERIO_INNER\">\n"
                + "    <Extend IgnorePlatform=\"true\"/>\n"
                + "    <Server ServerName=\"127.0.0.1\" ServerPort=\"" + port + "\" Version=\"1.0\" ResVersion=\"1.0.0\"/>\n"
                + "    <SDK Platform=\"zalmerio\" Class=\"SDKNormal\"/>\n"
                + "    <Agent AgentID=\"zalmerio\"/>\n"
                + "    <Resource Url=\"" + http + "\"/>\n"
                + "    <Pay Url=\"" + http + "web/order\"/>\n"
                + "    <ServerAreaID Url=\"0\"/>\n"
                + "    <Game Url=\"xjcq\"/>\n"
                + "    <QuitUnity Flag=\"false\"/>\n"
                + "  </node>\n"
                + "</serverInfos>";
        }
    }
}
