// Stand-in for the NGUI plugin: UIButtonColor, which colours its target widget by state (normal,
// hover, pressed, disabled).
using UnityEngine;

public class UIButtonColor : UIWidgetContainer
{
    public enum State { Normal, Hover, Pressed, Disabled }

    public GameObject tweenTarget;
    public Color hover = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);
    public Color pressed = new Color(183f / 255f, 163f / 255f, 123f / 255f, 1f);
    public Color disabledColor = Color.grey;

    protected Color mStartingColor = Color.white;
    protected State mState = State.Normal;
    protected bool mInitDone;
    protected UIWidget mWidget;

    /// <summary>Colour of the normal state (the target's colour at start).</summary>
    public Color defaultColor
    {
        get { if (!mInitDone) OnInit(); return mStartingColor; }
        set
        {
            if (!mInitDone) OnInit();
            mStartingColor = value;
            if (mState == State.Normal) UpdateColor();
        }
    }

    public virtual bool isEnabled { get { return enabled; } set { enabled = value; } }

    protected virtual void Awake() { if (!mInitDone) OnInit(); }

    protected virtual void OnInit()
    {
        mInitDone = true;
        if (tweenTarget == null) tweenTarget = gameObject;
        mWidget = tweenTarget.GetComponent<UIWidget>();
        if (mWidget != null) mStartingColor = mWidget.color;
    }

    protected virtual void OnPress(bool isPressed)
    {
        if (isEnabled) SetState(isPressed ? State.Pressed : State.Normal, false);
    }

    /// <summary>
    /// This ignores instant and sets the colour at once; NGUI's UIButtonColor fades toward the new
    /// colour with a colour tween unless instant is set.
    /// </summary>
    public virtual void SetState(State state, bool instant)
    {
        if (!mInitDone) OnInit();
        if (mState == state) return;
        mState = state;
        UpdateColor();
    }

    private void UpdateColor()
    {
        if (mWidget == null) return;
        switch (mState)
        {
            case State.Hover: mWidget.color = hover; break;
            case State.Pressed: mWidget.color = pressed; break;
            case State.Disabled: mWidget.color = disabledColor; break;
            default: mWidget.color = mStartingColor; break;
        }
    }
}
