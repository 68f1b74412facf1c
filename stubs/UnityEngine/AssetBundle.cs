// Stand-in for the Unity engine: AssetBundle. The game's bundles (the "TBL" config tables and the
// others it downloads) are not authored here: an asset named N in any bundle is the data file
// Resources/N.<ext> (see Resources), so Load(N, type) gives that ScriptableObject, TextAsset or view.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public sealed class AssetBundle : Object
    {
        readonly byte[] m_Data;
        readonly List<Object> m_Loaded = new List<Object>();

        internal AssetBundle(string name, byte[] data)
        {
            this.name = name;
            m_Data = data;
        }

        public static AssetBundleCreateRequest CreateFromMemory(byte[] binary)
        {
            var request = new AssetBundleCreateRequest { m_Bundle = binary == null ? null : new AssetBundle("", binary) };
            request.m_IsDone = true;
            return request;
        }

        public bool Contains(string name) => Load(name) != null;

        public Object Load(string name) => Load(name, typeof(Object));

        public Object Load(string name, Type type)
        {
            if (m_Destroyed || string.IsNullOrEmpty(name)) return null;
            if (type == typeof(Object) && PlayerLoop.FindType(name) is Type t && typeof(ScriptableObject).IsAssignableFrom(t)) type = t;
            Object asset = Resources.Load(name, type);
            if (asset != null && !m_Loaded.Contains(asset)) m_Loaded.Add(asset);
            return asset;
        }

        public AssetBundleRequest LoadAsync(string name, Type type)
        {
            var request = new AssetBundleRequest { m_Asset = Load(name, type) };
            request.m_IsDone = true;
            return request;
        }

        // The files of the folder Resources/<bundle name>, and whatever has been loaded from the bundle.
        public Object[] LoadAll() => LoadAll(typeof(Object));

        public Object[] LoadAll(Type type)
        {
            if (!string.IsNullOrEmpty(name))
                foreach (Object o in Resources.LoadAll(name, type))
                    if (!m_Loaded.Contains(o)) m_Loaded.Add(o);
            return m_Loaded.FindAll(type.IsInstanceOfType).ToArray();
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects)
                foreach (Object o in m_Loaded)
                {
                    Resources.UnloadAsset(o);
                    PlayerLoop.DestroyNow(o);
                }
            m_Loaded.Clear();
            m_Destroyed = true;
        }
    }
}
