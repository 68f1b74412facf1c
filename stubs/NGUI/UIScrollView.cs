// Stand-in for the NGUI plugin: UIScrollView, which moves a clipped panel's content (the panel's
// position against its clip offset): reset, drag amount, scroll, press/drag and restriction to the
// content bounds, with its drag callbacks.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    public enum Movement { Horizontal, Vertical, Unrestricted, Custom }

    public delegate void OnDragNotification();
    // Project addition: drag-finished callback that gets how far the content was dragged, as a share
    // of the clip size along the movement axis.
    public delegate void OnDragFinishedSt(float amount);

    public Movement movement = Movement.Horizontal;
    public Vector2 customMovement = new Vector2(1f, 0f);
    public UIWidget.Pivot contentPivot = UIWidget.Pivot.TopLeft;
    public bool restrictWithinPanel = true;
    public float scrollWheelFactor = 0.25f;
    public float momentumAmount = 35f;
    public UIProgressBar horizontalScrollBar;
    public UIProgressBar verticalScrollBar;
    public Vector3 currentMomentum = Vector3.zero;

    public OnDragNotification onDragStarted;
    public OnDragNotification onDragFinished;
    public OnDragNotification onMomentumMove;
    public OnDragNotification onStoppedMoving;
    public OnDragFinishedSt onDragFinished_St;

    private UIPanel mPanel;
    private bool mPressed;
    private bool mDragStarted;
    private Vector3 mPressPos;

    /// <summary>The panel this scroll view moves (NGUI requires one on the same object).</summary>
    public UIPanel panel
    {
        get
        {
            if (mPanel == null)
            {
                mPanel = GetComponent<UIPanel>();
                if (mPanel == null) mPanel = gameObject.AddComponent<UIPanel>();
            }
            return mPanel;
        }
    }

    public bool isDragging { get { return mPressed && mDragStarted; } }

    public bool canMoveHorizontally
    {
        get { return movement == Movement.Horizontal || movement == Movement.Unrestricted || (movement == Movement.Custom && customMovement.x != 0f); }
    }

    public bool canMoveVertically
    {
        get { return movement == Movement.Vertical || movement == Movement.Unrestricted || (movement == Movement.Custom && customMovement.y != 0f); }
    }

    /// <summary>Bounds of the content widgets, in the scroll view's own space.</summary>
    public Bounds bounds { get { return NGUIMath.CalculateRelativeWidgetBounds(transform); } }

    void Awake() { UIPanel p = panel; }

    /// <summary>Moves the content and shifts the clip offset back, so the clip window stays put.</summary>
    public void MoveRelative(Vector3 relative)
    {
        transform.localPosition += relative;
        Vector2 co = panel.clipOffset;
        co.x -= relative.x;
        co.y -= relative.y;
        panel.clipOffset = co;
        UpdateScrollbars();
    }

    /// <summary>Places the content so that (0,0) shows its top-left and (1,1) its bottom-right.</summary>
    public void SetDragAmount(float x, float y, bool updateScrollbars)
    {
        Bounds b = bounds;
        if (b.min.x == b.max.x || b.min.y == b.max.y) return;
        UIPanel p = panel;
        Vector4 clip = p.finalClipRegion;
        float hx = clip.z * 0.5f;
        float hy = clip.w * 0.5f;
        float left = b.min.x + hx;
        float right = b.max.x - hx;
        float bottom = b.min.y + hy;
        float top = b.max.y - hy;
        float ox = Mathf.Lerp(left, right, x);
        float oy = Mathf.Lerp(top, bottom, y);
        if (!updateScrollbars)
        {
            Vector3 pos = transform.localPosition;
            if (canMoveHorizontally) pos.x += clip.x - ox;
            if (canMoveVertically) pos.y += clip.y - oy;
            transform.localPosition = pos;
        }
        if (canMoveHorizontally) clip.x = ox;
        if (canMoveVertically) clip.y = oy;
        Vector4 bcr = p.baseClipRegion;
        p.clipOffset = new Vector2(clip.x - bcr.x, clip.y - bcr.y);
        if (updateScrollbars) UpdateScrollbars();
    }

    /// <summary>Back to the start given by contentPivot.</summary>
    public void ResetPosition()
    {
        if (!gameObject.activeInHierarchy) return;
        Vector2 pv = NGUIMath.GetPivotOffset(contentPivot);
        SetDragAmount(pv.x, 1f - pv.y, false);
        SetDragAmount(pv.x, 1f - pv.y, true);
    }

    /// <summary>Takes the position from the scroll bars' values.</summary>
    public void UpdatePosition()
    {
        if (horizontalScrollBar == null && verticalScrollBar == null) return;
        Vector2 pv = NGUIMath.GetPivotOffset(contentPivot);
        float x = horizontalScrollBar != null ? horizontalScrollBar.value : pv.x;
        float y = verticalScrollBar != null ? verticalScrollBar.value : 1f - pv.y;
        SetDragAmount(x, y, false);
    }

    /// <summary>Sets the scroll bars to where the content stands.</summary>
    public void UpdateScrollbars()
    {
        if (horizontalScrollBar == null && verticalScrollBar == null) return;
        Bounds b = bounds;
        Vector4 clip = panel.finalClipRegion;
        float hx = clip.z * 0.5f, hy = clip.w * 0.5f;
        if (horizontalScrollBar != null && b.size.x > clip.z)
            horizontalScrollBar.SetValueQuietly(Mathf.InverseLerp(b.min.x + hx, b.max.x - hx, clip.x));
        if (verticalScrollBar != null && b.size.y > clip.w)
            verticalScrollBar.SetValueQuietly(Mathf.InverseLerp(b.max.y - hy, b.min.y + hy, clip.y));
    }

    public void DisableSpring()
    {
        SpringPanel sp = GetComponent<SpringPanel>();
        if (sp != null) sp.enabled = false;
    }

    /// <summary>Brings the content back inside the clip rectangle (springing unless instant).</summary>
    public bool RestrictWithinBounds(bool instant)
    {
        if (!panel.hasClipping) return false;
        Bounds b = bounds;
        Vector3 constraint = panel.CalculateConstrainOffset(b.min, b.max);
        if (!canMoveHorizontally) constraint.x = 0f;
        if (!canMoveVertically) constraint.y = 0f;
        if (constraint.sqrMagnitude <= 0.1f) return false;
        if (!instant)
        {
            Vector3 pos = transform.localPosition + constraint;
            pos.x = Mathf.Round(pos.x);
            pos.y = Mathf.Round(pos.y);
            SpringPanel.Begin(gameObject, pos, 13f);
        }
        else
        {
            MoveRelative(constraint);
            currentMomentum = Vector3.zero;
        }
        return true;
    }

    /// <summary>The mouse wheel: moves the content delta x scrollWheelFactor x 100 units along its movement (against the wheel), then keeps it in bounds.</summary>
    public void Scroll(float delta)
    {
        if (!enabled || !gameObject.activeInHierarchy || scrollWheelFactor == 0f) return;
        DisableSpring();
        float step = -delta * scrollWheelFactor * 100f;
        Vector3 move = Vector3.zero;
        if (canMoveHorizontally) move.x = step;
        if (canMoveVertically) move.y = step;
        MoveRelative(move);
        RestrictWithinBounds(true);
        if (onMomentumMove != null) onMomentumMove();
        if (onStoppedMoving != null) onStoppedMoving();
    }

    /// <summary>Touch pressed on or released from the content.</summary>
    public void Press(bool pressed)
    {
        if (!enabled || !gameObject.activeInHierarchy) return;
        if (pressed)
        {
            mPressed = true;
            mDragStarted = false;
            mPressPos = transform.localPosition;
            currentMomentum = Vector3.zero;
            DisableSpring();
            return;
        }
        if (!mPressed) return;
        mPressed = false;
        if (restrictWithinPanel) RestrictWithinBounds(false);
        if (mDragStarted)
        {
            mDragStarted = false;
            if (onDragFinished != null) onDragFinished();
            if (onDragFinished_St != null)
            {
                Vector3 moved = transform.localPosition - mPressPos;
                Vector4 clip = panel.finalClipRegion;
                float amount = 0f;
                if (canMoveHorizontally && clip.z > 0f) amount = moved.x / clip.z;
                else if (canMoveVertically && clip.w > 0f) amount = moved.y / clip.w;
                onDragFinished_St(amount);
            }
        }
        if (onStoppedMoving != null) onStoppedMoving();
    }

    /// <summary>Drags the content by the current touch's delta.</summary>
    public void Drag()
    {
        if (!mPressed || !enabled || UICamera.currentTouch == null) return;
        Vector2 delta = UICamera.currentTouch.delta;
        if (!mDragStarted)
        {
            mDragStarted = true;
            if (onDragStarted != null) onDragStarted();
        }
        Vector3 move = Vector3.zero;
        if (canMoveHorizontally) move.x = delta.x;
        if (canMoveVertically) move.y = delta.y;
        currentMomentum = move;
        MoveRelative(move);
    }
}
