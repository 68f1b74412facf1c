// Stand-in for the NGUI plugin: NGUITools, the object helpers (add child, destroy, find in parents,
// active state, layer and depth).
using System.Collections.Generic;
using UnityEngine;

public static class NGUITools
{
    /// <summary>Clones the prefab under the parent, with zero local position and rotation, unit scale and the parent's layer.</summary>
    public static GameObject AddChild(this GameObject parent, GameObject prefab) { return AddChild(parent, prefab, true); }

    /// <summary>
    /// Puts the object under the parent as AddChild does; with <paramref name="instantiate"/> false the
    /// given object itself is moved there instead of a clone.
    /// </summary>
    public static GameObject AddChild(this GameObject parent, GameObject prefab, bool instantiate)
    {
        if (prefab == null) return null;
        GameObject go = instantiate ? Object.Instantiate(prefab) : prefab;
        if (go != null && parent != null)
        {
            Transform t = go.transform;
            t.parent = parent.transform;
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
            go.layer = parent.layer;
        }
        return go;
    }

    /// <summary>Destroys the object (a Transform stands for its GameObject), taking it out of its parent first.</summary>
    public static void Destroy(Object obj)
    {
        if (obj == null) return;
        Transform t = obj as Transform;
        if (t != null) obj = t.gameObject;
        GameObject go = obj as GameObject;
        if (go != null) go.transform.parent = null;
        Object.Destroy(obj);
    }

    public static void DestroyImmediate(Object obj)
    {
        if (obj != null) Object.DestroyImmediate(obj);
    }

    /// <summary>The first component of type T on the object or one of its parents.</summary>
    public static T FindInParents<T>(GameObject go) where T : Component
    {
        return go == null ? null : FindInParents<T>(go.transform);
    }

    public static T FindInParents<T>(Transform t) where T : Component
    {
        while (t != null)
        {
            T comp = t.GetComponent<T>();
            if (comp != null) return comp;
            t = t.parent;
        }
        return null;
    }

    /// <summary>Every enabled component of type T on active objects.</summary>
    public static T[] FindActive<T>() where T : Component
    {
        T[] all = Object.FindObjectsOfType<T>();
        List<T> list = new List<T>();
        for (int i = 0; i < all.Length; i++)
        {
            T c = all[i];
            if (c == null || !c.gameObject.activeInHierarchy) continue;
            Behaviour b = c as Behaviour;
            if (b != null && !b.enabled) continue;
            list.Add(c);
        }
        return list.ToArray();
    }

    public static bool GetActive(GameObject go) { return go != null && go.activeInHierarchy; }

    public static bool GetActive(Behaviour mb) { return mb != null && mb.enabled && mb.gameObject.activeInHierarchy; }

    public static void SetActive(GameObject go, bool state)
    {
        if (go != null) go.SetActive(state);
    }

    /// <summary>Sets the layer of the object and all its children.</summary>
    public static void SetLayer(GameObject go, int layer)
    {
        if (go == null) return;
        go.layer = layer;
        Transform t = go.transform;
        for (int i = 0; i < t.childCount; ++i) SetLayer(t.GetChild(i).gameObject, layer);
    }

    /// <summary>
    /// Raises the depth of the panels under the object by the adjustment, or of its widgets when it
    /// has no panel: 1 when panels were moved, 2 for widgets, 0 for neither.
    /// </summary>
    public static int AdjustDepth(GameObject go, int adjustment)
    {
        if (go == null) return 0;
        UIPanel panel = go.GetComponent<UIPanel>();
        if (panel != null)
        {
            UIPanel[] panels = go.GetComponentsInChildren<UIPanel>(true);
            for (int i = 0; i < panels.Length; i++) panels[i].depth = panels[i].depth + adjustment;
            return 1;
        }
        UIPanel parentPanel = FindInParents<UIPanel>(go);
        if (parentPanel == null) return 0;
        UIWidget[] widgets = go.GetComponentsInChildren<UIWidget>(true);
        for (int i = 0; i < widgets.Length; i++) widgets[i].depth = widgets[i].depth + adjustment;
        return 2;
    }
}
