// Stand-in for the NGUI plugin: UIWidget, a rectangle that holds its colour, alpha, size, depth and
// pivot. Nothing is drawn.
using UnityEngine;

public class UIWidget : UIRect
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

    [SerializeField] protected Color mColor = Color.white;
    [SerializeField] protected Pivot mPivot = Pivot.Center;
    [SerializeField] protected int mWidth = 100;
    [SerializeField] protected int mHeight = 100;
    [SerializeField] protected int mDepth = 0;

    public virtual int minWidth { get { return 2; } }
    public virtual int minHeight { get { return 2; } }

    public Color color { get { return mColor; } set { mColor = value; } }

    public override float alpha { get { return mColor.a; } set { mColor.a = value; } }

    public int width
    {
        get { return mWidth; }
        set { mWidth = Mathf.Max(value, minWidth); }
    }

    public int height
    {
        get { return mHeight; }
        set { mHeight = Mathf.Max(value, minHeight); }
    }

    public int depth { get { return mDepth; } set { mDepth = value; } }

    public virtual Pivot pivot { get { return mPivot; } set { mPivot = value; } }

    /// <summary>Offset of the pivot inside the rectangle: (0,0) bottom-left to (1,1) top-right.</summary>
    public Vector2 pivotOffset { get { return NGUIMath.GetPivotOffset(mPivot); } }

    public Vector2 localSize { get { return new Vector2(mWidth, mHeight); } }

    /// <summary>Left, bottom, right and top edge of the rectangle, relative to the widget's position.</summary>
    public virtual Vector4 drawingDimensions
    {
        get
        {
            Vector2 offset = pivotOffset;
            float x0 = -offset.x * mWidth;
            float y0 = -offset.y * mHeight;
            return new Vector4(x0, y0, x0 + mWidth, y0 + mHeight);
        }
    }

    public void SetDimensions(int w, int h)
    {
        width = w;
        height = h;
    }

    /// <summary>Snaps the widget to whole pixels.</summary>
    public virtual void MakePixelPerfect()
    {
        Vector3 pos = cachedTransform.localPosition;
        cachedTransform.localPosition = new Vector3(Mathf.Round(pos.x), Mathf.Round(pos.y), pos.z);
        Vector3 scale = cachedTransform.localScale;
        cachedTransform.localScale = new Vector3(Mathf.Sign(scale.x), Mathf.Sign(scale.y), 1f);
    }
}
