// Stand-in for the NGUI plugin: UIToggle, a checkbox / radio button. It holds its value, runs onChange
// when the value changes, turns the other toggles of its group off, and flips on a click.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : UIWidgetContainer
{
    /// <summary>Every enabled toggle.</summary>
    public static BetterList<UIToggle> list = new BetterList<UIToggle>();

    private static UIToggle current;

    public int group = 0;
    public UIWidget activeSprite;
    public bool startsActive = false;
    public bool optionCanBeNone = false;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    private bool mIsActive = true;
    private bool mStarted = false;

    /// <summary>The state; before Start it only sets the starting state (applied, with onChange, at Start).</summary>
    public bool value
    {
        get { return mStarted ? mIsActive : startsActive; }
        set
        {
            if (!mStarted) startsActive = value;
            else if (group == 0 || value || optionCanBeNone) Set(value);
        }
    }

    void OnEnable() { if (!list.Contains(this)) list.Add(this); }

    void OnDisable() { list.Remove(this); }

    void Start()
    {
        if (mStarted) return;
        mIsActive = !startsActive;
        mStarted = true;
        Set(startsActive);
    }

    void OnClick()
    {
        if (enabled && isColliderEnabled) value = !value;
    }

    private bool isColliderEnabled
    {
        get
        {
            Collider c = GetComponent<Collider>();
            return c == null || c.enabled;
        }
    }

    public void Set(bool state) { Set(state, true); }

    /// <summary>Sets the state; turning on switches off the other toggles of the same group.</summary>
    public void Set(bool state, bool notify)
    {
        if (!mStarted)
        {
            mIsActive = state;
            startsActive = state;
            if (activeSprite != null) activeSprite.alpha = state ? 1f : 0f;
            return;
        }
        if (mIsActive == state) return;
        if (group != 0 && state)
        {
            for (int i = 0, imax = list.size; i < imax; )
            {
                UIToggle cb = list[i];
                if (cb != null && cb != this && cb.group == group) cb.Set(false);
                if (list.size != imax) { imax = list.size; i = 0; }
                else ++i;
            }
        }
        mIsActive = state;
        if (activeSprite != null) activeSprite.alpha = state ? 1f : 0f;
        if (notify && current == null)
        {
            UIToggle before = current;
            current = this;
            EventDelegate.Execute(onChange);
            current = before;
        }
    }
}
