// Stand-in for the NGUI plugin: UIPlayTween, which plays the tweens of a group on its target (on a
// click, or when Play is called) and runs onFinished when all of them are done.
using System.Collections.Generic;
using UnityEngine;

public class UIPlayTween : MonoBehaviour
{
    public enum Trigger { OnClick, None }
    public enum Direction { Reverse = -1, Toggle = 0, Forward = 1 }

    public GameObject tweenTarget;
    public int tweenGroup = 0;
    public Trigger trigger = Trigger.OnClick;
    public Direction playDirection = Direction.Forward;
    public bool resetOnPlay = false;
    public bool includeChildren = false;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    private int mActive = 0;

    void OnClick()
    {
        if (enabled && trigger == Trigger.OnClick) Play(true);
    }

    public void Play(bool forward)
    {
        mActive = 0;
        GameObject go = tweenTarget == null ? gameObject : tweenTarget;
        // An inactive target is always switched on and played here; NGUI's UIPlayTween does this
        // only when ifDisabledOnPlay asks for it, and otherwise returns without playing.
        if (!NGUITools.GetActive(go)) NGUITools.SetActive(go, true);
        UITweener[] tweens = includeChildren ? go.GetComponentsInChildren<UITweener>() : go.GetComponents<UITweener>();
        if (playDirection == Direction.Reverse) forward = !forward;
        List<UITweener> group = new List<UITweener>();
        for (int i = 0; i < tweens.Length; ++i)
            if (tweens[i].tweenGroup == tweenGroup) group.Add(tweens[i]);
        mActive = group.Count;
        for (int i = 0; i < group.Count; ++i)
        {
            UITweener tw = group[i];
            bool dir = playDirection == Direction.Toggle ? tw.tweenFactor <= 0f : forward;
            if (resetOnPlay)
            {
                tw.Play(dir);
                tw.ResetToBeginning();
            }
            EventDelegate.Add(tw.onFinished, OnFinished, true);
            tw.Play(dir);
        }
    }

    private void OnFinished()
    {
        if (--mActive == 0) EventDelegate.Execute(onFinished);
    }
}
