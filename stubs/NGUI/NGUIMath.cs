// Stand-in for the NGUI plugin: NGUIMath, the widget bounds and pivot helpers.
using UnityEngine;

public static class NGUIMath
{
    /// <summary>Share of the way a spring of this strength covers in deltaTime (NGUI's millisecond steps).</summary>
    public static float SpringLerp(float strength, float deltaTime)
    {
        if (deltaTime > 1f) deltaTime = 1f;
        int ms = Mathf.RoundToInt(deltaTime * 1000f);
        float step = 0.001f * strength;
        float cumulative = 0f;
        for (int i = 0; i < ms; ++i) cumulative = Mathf.Lerp(cumulative, 1f, step);
        return cumulative;
    }

    public static Vector2 GetPivotOffset(UIWidget.Pivot pv)
    {
        Vector2 v = Vector2.zero;
        if (pv == UIWidget.Pivot.Top || pv == UIWidget.Pivot.Center || pv == UIWidget.Pivot.Bottom) v.x = 0.5f;
        else if (pv == UIWidget.Pivot.TopRight || pv == UIWidget.Pivot.Right || pv == UIWidget.Pivot.BottomRight) v.x = 1f;
        if (pv == UIWidget.Pivot.Left || pv == UIWidget.Pivot.Center || pv == UIWidget.Pivot.Right) v.y = 0.5f;
        else if (pv == UIWidget.Pivot.TopLeft || pv == UIWidget.Pivot.Top || pv == UIWidget.Pivot.TopRight) v.y = 1f;
        return v;
    }

    /// <summary>
    /// Bounds, in the space of <paramref name="trans"/>, of every active widget under it (itself
    /// included), from each widget's rectangle, position and scale.
    /// </summary>
    public static Bounds CalculateRelativeWidgetBounds(Transform trans)
    {
        if (trans == null) return new Bounds(Vector3.zero, Vector3.zero);
        bool any = false;
        Vector3 min = Vector3.zero, max = Vector3.zero;
        UIWidget[] widgets = trans.GetComponentsInChildren<UIWidget>();
        for (int i = 0; i < widgets.Length; i++)
        {
            UIWidget w = widgets[i];
            if (!w.enabled || !w.gameObject.activeInHierarchy) continue;
            Vector4 d = w.drawingDimensions;
            // Corner positions relative to trans: walk up from the widget to trans.
            Vector3 a = ToAncestor(w.cachedTransform, trans, new Vector3(d.x, d.y, 0f));
            Vector3 b = ToAncestor(w.cachedTransform, trans, new Vector3(d.z, d.w, 0f));
            Vector3 lo = Vector3.Min(a, b), hi = Vector3.Max(a, b);
            if (!any) { min = lo; max = hi; any = true; }
            else { min = Vector3.Min(min, lo); max = Vector3.Max(max, hi); }
        }
        if (!any) return new Bounds(Vector3.zero, Vector3.zero);
        Bounds bounds = new Bounds(min, Vector3.zero);
        bounds.Encapsulate(max);
        return bounds;
    }

    private static Vector3 ToAncestor(Transform t, Transform ancestor, Vector3 p)
    {
        while (t != null && t != ancestor)
        {
            p = Vector3.Scale(p, t.localScale);
            p = t.localRotation * p;
            p += t.localPosition;
            t = t.parent;
        }
        return p;
    }
}
