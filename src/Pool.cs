using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Views and assets from Resources, with a free list per key so recycled objects are reused.
/// Get(key, path, parent) reuses a free object of that key or instantiates the prefab at path,
/// names it after the key and parents it keeping its local placement; Get(path, ...) uses the path
/// as key and the prefab's name. Recycle deactivates the object under the Pool object for reuse
/// (or destroys it); GetPrefab caches loaded assets. The Pool component lives on its own
/// DontDestroyOnLoad object.
/// </summary>
public class Pool : MonoBehaviour
{
    private static Pool _instance;

    public static Pool instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject go = new GameObject("Pool");
                DontDestroyOnLoad(go);
                _instance = go.AddComponent<Pool>();
            }
            return _instance;
        }
    }

    private readonly Dictionary<string, List<GameObject>> _free = new Dictionary<string, List<GameObject>>();
    private readonly Dictionary<GameObject, string> _keys = new Dictionary<GameObject, string>(ReferenceEqualityComparer.Instance);
    private readonly Dictionary<string, Object> _prefabs = new Dictionary<string, Object>();

    public static GameObject Get(string path)
    {
        return Get(path, path, null);
    }

    public static GameObject Get(string path, Transform parent)
    {
        return Get(path, path, parent);
    }

    public static GameObject Get(string key, string path, Transform parent = null)
    {
        Pool pool = instance;
        GameObject go = pool._Take(key);
        if (go == null)
        {
            go = pool._Create(path, key == path ? _PrefabName(path) : key);
            if (go == null)
            {
                return null;
            }
            pool._keys[go] = key;
        }
        _Attach(go, parent);
        go.SetActive(true);
        return go;
    }

    /// <summary>
    /// A new instance of the panel prefab under parent; panels are destroyed on close, not pooled.
    /// </summary>
    public static GameObject GetPanel(string path, Transform parent)
    {
        GameObject go = instance._Create(path, _PrefabName(path));
        if (go != null)
        {
            _Attach(go, parent);
        }
        return go;
    }

    public static Object GetPrefab(string path)
    {
        Pool pool = instance;
        Object asset;
        if (pool._prefabs.TryGetValue(path, out asset) && asset != null)
        {
            return asset;
        }
        asset = ResourceLoadPool.Instance.Load(path);
        if (asset != null)
        {
            pool._prefabs[path] = asset;
        }
        else
        {
            pool._prefabs.Remove(path);
        }
        return asset;
    }

    public static void Recycle(GameObject go, bool isDelete = false)
    {
        if (go == null)
        {
            return;
        }
        Pool pool = instance;
        string key;
        if (!pool._keys.TryGetValue(go, out key))
        {
            key = go.name;
        }
        pool._Put(go, key, isDelete);
    }

    public static void Recycle(GameObject go, string key)
    {
        if (go == null)
        {
            return;
        }
        instance._Put(go, key, false);
    }

    public static void Recycle(Component component, bool isDelete = false)
    {
        if (component == null)
        {
            return;
        }
        Recycle(component.gameObject, isDelete);
    }

    /// <summary>
    /// Destroys every free object and forgets the cached assets.
    /// </summary>
    public static void CleanAll()
    {
        Pool pool = instance;
        foreach (List<GameObject> list in pool._free.Values)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i] != null)
                {
                    Destroy(list[i]);
                }
            }
        }
        pool._free.Clear();
        pool._keys.Clear();
        pool._prefabs.Clear();
    }

    /// <summary>
    /// Get-or-add: the component T of the object, added when it has none.
    /// </summary>
    public static T GetComponent<T>(GameObject go) where T : Component
    {
        if (go == null)
        {
            return null;
        }
        T component = go.GetComponent<T>();
        if (component == null)
        {
            component = go.AddComponent<T>();
        }
        return component;
    }

    public static T GetComponent<T>(Component component) where T : Component
    {
        if (component == null)
        {
            return null;
        }
        return GetComponent<T>(component.gameObject);
    }

    /// <summary>
    /// Forgets the texture asset that an unloading loader's UITexture shows, so GetPrefab loads it again when asked.
    /// </summary>
    public void CleanTexture(UITexture uiTexture)
    {
        Texture texture = uiTexture != null ? uiTexture.mainTexture : null;
        if (texture == null)
        {
            return;
        }
        List<string> paths = new List<string>();
        foreach (KeyValuePair<string, Object> pair in _prefabs)
        {
            if (ReferenceEquals(pair.Value, texture))
            {
                paths.Add(pair.Key);
            }
        }
        for (int i = 0; i < paths.Count; i++)
        {
            _prefabs.Remove(paths[i]);
        }
    }

    private GameObject _Take(string key)
    {
        List<GameObject> list;
        if (key == null || !_free.TryGetValue(key, out list))
        {
            return null;
        }
        while (list.Count > 0)
        {
            GameObject go = list[list.Count - 1];
            list.RemoveAt(list.Count - 1);
            // Skip objects destroyed while they waited.
            if (go != null)
            {
                Recycler recycler = go.GetComponent<Recycler>();
                if (recycler != null)
                {
                    recycler.isPooled = false;
                }
                return go;
            }
        }
        return null;
    }

    private void _Put(GameObject go, string key, bool isDelete)
    {
        if (isDelete)
        {
            _keys.Remove(go);
            Destroy(go);
            return;
        }
        _keys[go] = key;
        List<GameObject> list;
        if (!_free.TryGetValue(key, out list))
        {
            list = new List<GameObject>();
            _free.Add(key, list);
        }
        if (list.Contains(go))
        {
            return;
        }
        go.SetActive(false);
        _Attach(go, transform);
        list.Add(go);
        Recycler recycler = go.GetComponent<Recycler>();
        if (recycler != null)
        {
            recycler.isPooled = true;
        }
    }

    private GameObject _Create(string path, string name)
    {
        Object prefab = GetPrefab(path);
        if (prefab == null)
        {
            Debug.LogError("Pool: no prefab at Resources path " + path);
            return null;
        }
        GameObject go = Instantiate(prefab) as GameObject;
        if (go == null)
        {
            Debug.LogError("Pool: " + path + " is not a prefab");
            return null;
        }
        go.name = name;
        return go;
    }

    private static string _PrefabName(string path)
    {
        int slash = path.LastIndexOf('/');
        return slash < 0 ? path : path.Substring(slash + 1);
    }

    /// <summary>
    /// Parents the object keeping its local position, rotation and scale.
    /// </summary>
    private static void _Attach(GameObject go, Transform parent)
    {
        Transform t = go.transform;
        Vector3 position = t.localPosition;
        Quaternion rotation = t.localRotation;
        Vector3 scale = t.localScale;
        t.parent = parent;
        t.localPosition = position;
        t.localRotation = rotation;
        t.localScale = scale;
    }
}
