// Stand-in for the NGUI plugin: UIProgressBar, a 0..1 value shown by its foreground widget (a filled
// sprite's fill amount); onChange runs when the value changes after start.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : UIWidgetContainer
{
    public delegate void OnDragFinished();

    public Transform thumb;
    public int numberOfSteps = 0;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    public OnDragFinished onDragFinished;

    [SerializeField] protected UIWidget mBG;
    [SerializeField] protected UIWidget mFG;
    [SerializeField] protected float mValue = 1f;

    private static UIProgressBar current;
    private bool mStarted;

    public UIWidget foregroundWidget { get { return mFG; } set { mFG = value; ForceUpdate(); } }
    public UIWidget backgroundWidget { get { return mBG; } set { mBG = value; } }

    public float value
    {
        get
        {
            if (numberOfSteps > 1) return Mathf.Round(mValue * (numberOfSteps - 1)) / (numberOfSteps - 1);
            return mValue;
        }
        set
        {
            float val = Mathf.Clamp01(value);
            if (mValue == val) return;
            float before = this.value;
            mValue = val;
            ForceUpdate();
            if (mStarted && before != this.value && current == null && NGUITools.GetActive(this))
            {
                current = this;
                EventDelegate.Execute(onChange);
                current = null;
            }
        }
    }

    protected virtual void Start()
    {
        mStarted = true;
        ForceUpdate();
    }

    /// <summary>Changes the value without running onChange (scroll bars following their scroll view).</summary>
    public void SetValueQuietly(float val)
    {
        mValue = Mathf.Clamp01(val);
        ForceUpdate();
    }

    /// <summary>Shows the value: a filled foreground sprite gets it as its fill amount.</summary>
    public void ForceUpdate()
    {
        UIBasicSprite sprite = mFG as UIBasicSprite;
        if (sprite != null && sprite.type == UIBasicSprite.Type.Filled) sprite.fillAmount = value;
    }
}
