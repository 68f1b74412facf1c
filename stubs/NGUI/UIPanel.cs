// Stand-in for the NGUI plugin: UIPanel, the clipping rectangle of a group of widgets (alpha, depth,
// clip region and offset, render queue settings). Nothing is drawn.
using UnityEngine;

public class UIPanel : UIRect
{
    public enum RenderQueue { Automatic, StartAt, Explicit }
    // Open-mode value handed to UIManager.ShowUIPanel (as its openEx).
    public enum CloseType { CLOSE_AFTER_OTHER_SHOW }

    public delegate void OnClippingMoved(UIPanel panel);

    public OnClippingMoved onClipMove;
    public RenderQueue renderQueue = RenderQueue.Automatic;
    public int startingRenderQueue = 3000;

    [SerializeField] private float mAlpha = 1f;
    [SerializeField] private int mDepth = 0;
    [SerializeField] private Vector4 mClipRange = Vector4.zero;
    [SerializeField] private Vector2 mClipOffset = Vector2.zero;

    public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }

    public int depth { get { return mDepth; } set { mDepth = value; } }

    /// <summary>Clip rectangle before the offset: centre x, y, width, height. A zero size means no clipping.</summary>
    public Vector4 baseClipRegion { get { return mClipRange; } set { mClipRange = value; } }

    public Vector2 clipOffset
    {
        get { return mClipOffset; }
        set
        {
            if (Mathf.Abs(mClipOffset.x - value.x) > 0.001f || Mathf.Abs(mClipOffset.y - value.y) > 0.001f)
            {
                mClipOffset = value;
                if (onClipMove != null) onClipMove(this);
            }
        }
    }

    public bool hasClipping { get { return mClipRange.z > 0f && mClipRange.w > 0f; } }

    /// <summary>Clip rectangle in the panel's space: centre x, y, width, height (the screen's size without clipping).</summary>
    public Vector4 finalClipRegion
    {
        get
        {
            if (!hasClipping) return new Vector4(0f, 0f, Screen.width, Screen.height);
            return new Vector4(mClipRange.x + mClipOffset.x, mClipRange.y + mClipOffset.y, mClipRange.z, mClipRange.w);
        }
    }

    /// <summary>
    /// World positions of the clip rectangle's corners (bottom-left, top-left, top-right, bottom-right).
    /// </summary>
    public Vector3[] worldCorners
    {
        get
        {
            Vector4 cr = finalClipRegion;
            float x0 = cr.x - 0.5f * cr.z, y0 = cr.y - 0.5f * cr.w;
            float x1 = x0 + cr.z, y1 = y0 + cr.w;
            Transform wt = cachedTransform;
            return new Vector3[]
            {
                wt.TransformPoint(new Vector3(x0, y0, 0f)),
                wt.TransformPoint(new Vector3(x0, y1, 0f)),
                wt.TransformPoint(new Vector3(x1, y1, 0f)),
                wt.TransformPoint(new Vector3(x1, y0, 0f)),
            };
        }
    }

    /// <summary>Whether any part of the widget lies inside the clip rectangle (always, without clipping).</summary>
    public bool IsVisible(UIWidget w)
    {
        if (w == null || !w.enabled || !w.gameObject.activeInHierarchy) return false;
        if (!hasClipping) return true;
        Vector4 d = w.drawingDimensions;
        Vector3 a = cachedTransform.InverseTransformPoint(w.cachedTransform.TransformPoint(new Vector3(d.x, d.y, 0f)));
        Vector3 b = cachedTransform.InverseTransformPoint(w.cachedTransform.TransformPoint(new Vector3(d.z, d.w, 0f)));
        Vector4 cr = finalClipRegion;
        float hx = cr.z * 0.5f, hy = cr.w * 0.5f;
        float minX = Mathf.Min(a.x, b.x), maxX = Mathf.Max(a.x, b.x);
        float minY = Mathf.Min(a.y, b.y), maxY = Mathf.Max(a.y, b.y);
        return maxX >= cr.x - hx && minX <= cr.x + hx && maxY >= cr.y - hy && minY <= cr.y + hy;
    }

    /// <summary>Offset that brings the content rectangle inside the clip rectangle.</summary>
    public Vector3 CalculateConstrainOffset(Vector2 min, Vector2 max)
    {
        Vector4 cr = finalClipRegion;
        float hx = cr.z * 0.5f, hy = cr.w * 0.5f;
        Vector2 minArea = new Vector2(cr.x - hx, cr.y - hy);
        Vector2 maxArea = new Vector2(cr.x + hx, cr.y + hy);
        float contentX = max.x - min.x, contentY = max.y - min.y;
        float areaX = maxArea.x - minArea.x, areaY = maxArea.y - minArea.y;
        if (contentX > areaX) { float diff = contentX - areaX; minArea.x -= diff; maxArea.x += diff; }
        if (contentY > areaY) { float diff = contentY - areaY; minArea.y -= diff; maxArea.y += diff; }
        Vector3 offset = Vector3.zero;
        if (min.x < minArea.x) offset.x += minArea.x - min.x;
        if (max.x > maxArea.x) offset.x -= max.x - maxArea.x;
        if (min.y < minArea.y) offset.y += minArea.y - min.y;
        if (max.y > maxArea.y) offset.y -= max.y - maxArea.y;
        return offset;
    }
}
