// Stand-in for the Unity engine: Resources. Assets are files under Application.resourcesRoot (the
// folder Resources next to the running code, or env UNITY_RESOURCES), looked up without regard to
// case as Unity does: <path>.prefab is a view manifest (see Views), <path>.txt/.json/.xml/.bytes/.csv a
// TextAsset (or, when a ScriptableObject type is asked for, that object filled from the JSON of its
// public fields), <path>.png/.jpg a Texture2D, <path>.wav an AudioClip (its length from the WAV header).
// A missing path gives null. Loaded assets are cached.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public sealed class Resources
    {
        static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();
        static readonly string[] TextExtensions = { ".txt", ".json", ".xml", ".bytes", ".csv", ".html", ".htm", ".yaml" };
        static readonly string[] ImageExtensions = { ".png", ".jpg", ".jpeg" };
        static readonly string[] AudioExtensions = { ".wav" };

        public static Object Load(string path) => Load(path, typeof(Object));

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (string.IsNullOrEmpty(path)) return null;
            Type type = systemTypeInstance ?? typeof(Object);
            string assetName = Path.GetFileName(path);

            if (typeof(Component).IsAssignableFrom(type) || type == typeof(GameObject) || type == typeof(Object))
            {
                string prefab = Locate(path + ".prefab");
                if (prefab != null)
                {
                    var go = (GameObject)Cached(prefab, () => Views.BuildPrefab(assetName, File.ReadAllText(prefab)));
                    return typeof(Component).IsAssignableFrom(type) ? go.GetComponent(type) : go;
                }
                if (type != typeof(Object)) return null;
            }
            if (typeof(ScriptableObject).IsAssignableFrom(type))
            {
                string file = Locate(path + ".json") ?? Locate(path + ".asset") ?? Locate(path + ".txt");
                return file == null ? null : Cached(file + "|" + type.FullName, () => FromJson(assetName, File.ReadAllText(file), type));
            }
            if (type == typeof(Object) || type == typeof(TextAsset))
            {
                foreach (string ext in TextExtensions)
                {
                    string file = Locate(path + ext);
                    if (file != null) return Cached(file, () => new TextAsset(assetName, File.ReadAllBytes(file)));
                }
            }
            if (type == typeof(Object) || typeof(Texture).IsAssignableFrom(type))
            {
                foreach (string ext in ImageExtensions)
                {
                    string file = Locate(path + ext);
                    if (file == null) continue;
                    return Cached(file, () =>
                    {
                        var tex = new Texture2D(2, 2) { name = assetName };
                        tex.LoadImage(File.ReadAllBytes(file));
                        return tex;
                    });
                }
            }
            if (type == typeof(Object) || type == typeof(AudioClip))
            {
                foreach (string ext in AudioExtensions)
                {
                    string file = Locate(path + ext);
                    if (file != null) return Cached(file, () => new AudioClip { name = assetName, m_Length = WavLength(File.ReadAllBytes(file)) });
                }
            }
            return null;
        }

        // Seconds of sound in a PCM WAV file: the data chunk's size over the byte rate.
        static float WavLength(byte[] wav)
        {
            // Unity measures the decoded clip, but here the length comes from the fixed offsets of
            // a 44-byte canonical header: the byte rate at 28 and the data size at 40. So 352800
            // data bytes at 176400 bytes per second give 2 seconds.
            if (wav.Length < 44) return 0f;
            int byteRate = BitConverter.ToInt32(wav, 28);
            return byteRate > 0 ? BitConverter.ToInt32(wav, 40) / (float)byteRate : 0f;
        }

        // One asset object per file, as long as it is not unloaded or destroyed.
        static Object Cached(string key, Func<Object> load)
        {
            if (s_Cache.TryGetValue(key, out Object cached) && cached) return cached;
            Object asset = load();
            if (asset != null) s_Cache[key] = asset;
            return asset;
        }

        // A ScriptableObject of the given type filled from JSON of its public fields.
        internal static ScriptableObject FromJson(string name, string json, Type type)
        {
            ScriptableObject so = ScriptableObject.CreateInstance(type);
            if (so == null) return null;
            JsonConvert.PopulateObject(json, so, new JsonSerializerSettings
            {
                ObjectCreationHandling = ObjectCreationHandling.Replace,
                MissingMemberHandling = MissingMemberHandling.Ignore
            });
            so.name = name;
            return so;
        }

        // The file for a Resources-relative path, matching each part without regard to case.
        internal static string Locate(string relative)
        {
            string root = Application.resourcesRoot;
            string exact = Path.Combine(root, relative);
            if (File.Exists(exact)) return exact;
            if (!Directory.Exists(root)) return null;
            string dir = root;
            string[] parts = relative.Replace('\\', '/').Split('/');
            for (int i = 0; i < parts.Length; i++)
            {
                if (parts[i].Length == 0) continue;
                bool last = i == parts.Length - 1;
                string match = null;
                IEnumerable<string> entries = last ? Directory.EnumerateFiles(dir) : Directory.EnumerateDirectories(dir);
                foreach (string e in entries)
                    if (string.Equals(Path.GetFileName(e), parts[i], StringComparison.OrdinalIgnoreCase)) { match = e; break; }
                if (match == null) return null;
                dir = match;
            }
            return dir;
        }

        public static ResourceRequest LoadAsync(string path) => LoadAsync(path, typeof(Object));

        public static ResourceRequest LoadAsync(string path, Type type)
        {
            // The load happens at once and the request is already done, whereas Unity's request
            // usually finishes on a later frame.
            var request = new ResourceRequest { m_Asset = Load(path, type) };
            request.m_IsDone = true;
            return request;
        }

        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            var result = new List<Object>();
            // A path that names a file gives an empty array here, while Unity's LoadAll returns
            // that file's asset.
            string dir = Locate(path) == null ? LocateDir(path) : null;
            if (dir == null) return result.ToArray();
            var seen = new HashSet<string>();
            foreach (string file in Directory.GetFiles(dir))
            {
                string name = Path.GetFileNameWithoutExtension(file);
                // Files that share a name but differ in extension are loaded once, through Load's
                // own extension order.
                if (!seen.Add(name)) continue;
                Object o = Load(path.TrimEnd('/') + "/" + name, systemTypeInstance);
                if (o != null) result.Add(o);
            }
            return result.ToArray();
        }

        public static Object[] LoadAll(string path) => LoadAll(path, typeof(Object));

        static string LocateDir(string relative)
        {
            string dir = Application.resourcesRoot;
            foreach (string part in relative.Replace('\\', '/').Split('/'))
            {
                if (part.Length == 0) continue;
                if (!Directory.Exists(dir)) return null;
                string match = null;
                foreach (string e in Directory.EnumerateDirectories(dir))
                    if (string.Equals(Path.GetFileName(e), part, StringComparison.OrdinalIgnoreCase)) { match = e; break; }
                if (match == null) return null;
                dir = match;
            }
            return Directory.Exists(dir) ? dir : null;
        }

        public static void UnloadAsset(Object assetToUnload)
        {
            if (assetToUnload == null) return;
            foreach (KeyValuePair<string, Object> pair in new List<KeyValuePair<string, Object>>(s_Cache))
                if (pair.Value == assetToUnload) s_Cache.Remove(pair.Key);
        }

        // Assets still referenced stay loaded, as in Unity; nothing here holds memory that needs freeing.
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { m_IsDone = true };

        internal static void ResetState() => s_Cache.Clear();
    }
}
