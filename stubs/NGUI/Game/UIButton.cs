// Stand-in for the NGUI plugin: UIButton. A click (the OnClick message) runs its onClick list while
// it is enabled; its sprite and colour follow the state; isEnabled switches its collider as NGUI does.
// The project's customised UIButton also uses the game's own types (red-point hint, button style,
// caption helpers), so this file compiles with the game's code, as it did in the game's assembly.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : UIButtonColor
{
    public enum StaticTextType { Normal, ExceptBlank }

    public static UIButton current;

    public List<EventDelegate> onClick = new List<EventDelegate>();
    public string hoverSprite;
    public string pressedSprite;
    public string disabledSprite;
    // Project additions: the caption label and the hint marker object of the button.
    public UILabel mLabel;
    public GameObject buttonHint;
    public ButtonHint hint;
    public MyButtonMananger.MyButtonType myType = MyButtonMananger.MyButtonType.None;
    // How UIButtonUtil treats the caption (ExceptBlank: left as it is). myType holds the button's
    // colour style (MyButtonMananger), so this setting has a field of its own.
    public StaticTextType textType = StaticTextType.Normal;

    [SerializeField] private string mNormalSprite;
    private UISprite mSprite;

    /// <summary>Enabled and clickable: the component is enabled and its collider is on.</summary>
    public override bool isEnabled
    {
        get
        {
            if (!mInitDone) OnInit();
            if (!enabled) return false;
            Collider col = GetComponent<Collider>();
            return col != null && col.enabled;
        }
        set
        {
            if (isEnabled == value) return;
            Collider col = GetComponent<Collider>();
            if (col != null)
            {
                col.enabled = value;
                UIButton[] buttons = GetComponents<UIButton>();
                for (int i = 0; i < buttons.Length; i++) buttons[i].SetState(value ? State.Normal : State.Disabled, false);
            }
            else enabled = value;
        }
    }

    public string normalSprite
    {
        get { if (!mInitDone) OnInit(); return mNormalSprite; }
        set
        {
            if (!mInitDone) OnInit();
            mNormalSprite = value;
            if (mState == State.Normal) SetSprite(value);
        }
    }

    protected override void OnInit()
    {
        base.OnInit();
        mSprite = mWidget as UISprite;
        if (mSprite != null && string.IsNullOrEmpty(mNormalSprite)) mNormalSprite = mSprite.spriteName;
        if (mLabel == null) mLabel = GetComponentInChildren<UILabel>();
        // A wired NGUI button always carries a collider, which is what isEnabled switches.
        if (GetComponent<Collider>() == null) gameObject.AddComponent<BoxCollider>();
    }

    protected virtual void OnEnable()
    {
        if (!mInitDone) OnInit();
        SetState(isEnabled ? State.Normal : State.Disabled, true);
    }

    protected virtual void OnClick()
    {
        if (current == null && isEnabled)
        {
            current = this;
            EventDelegate.Execute(onClick);
            current = null;
        }
    }

    public override void SetState(State state, bool instant)
    {
        base.SetState(state, instant);
        switch (state)
        {
            case State.Normal: SetSprite(mNormalSprite); break;
            case State.Hover: SetSprite(string.IsNullOrEmpty(hoverSprite) ? mNormalSprite : hoverSprite); break;
            case State.Pressed: SetSprite(pressedSprite); break;
            case State.Disabled: SetSprite(disabledSprite); break;
        }
    }

    private void SetSprite(string sp)
    {
        if (mSprite != null && !string.IsNullOrEmpty(sp) && mSprite.spriteName != sp) mSprite.spriteName = sp;
    }

    /// <summary>Sets the caption; with <paramref name="adjust"/> the caption's spacing is fitted by UIButtonUtil.</summary>
    public void SetButtonLabel(string text, bool adjust = false)
    {
        if (!mInitDone) OnInit();
        if (mLabel == null) return;
        mLabel.text = text;
        if (adjust) UIButtonUtil.OnButtonLabelChanged(this);
    }

    /// <summary>Styles the caption for the button type, enabled or not, through MyUILableManager.</summary>
    public void setButtonLableByType(MyButtonMananger.MyButtonType type, bool enable)
    {
        if (!mInitDone) OnInit();
        if (mLabel == null) return;
        switch (type)
        {
            case MyButtonMananger.MyButtonType.Blue:
                mLabel.myType = enable ? MyUILableManager.MyLableType.BlueButtonEnable : MyUILableManager.MyLableType.BlueButtonDisable;
                break;
            case MyButtonMananger.MyButtonType.Yellow:
                mLabel.myType = enable ? MyUILableManager.MyLableType.YellowButtonEnable : MyUILableManager.MyLableType.YellowButtonDisable;
                break;
            default:
                mLabel.myType = MyUILableManager.MyLableType.None;
                break;
        }
        MyUILableManager.Instance.setLable(mLabel);
    }
}
