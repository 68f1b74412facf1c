/*
 * Shows a floating number as one sprite per character, fades each digit out, and moves the view
 * with child tweeners picked by tween group. Awake caches every child tweener and the authored
 * from/to of each TweenPosition. SetEffectType then rebases those positions on the view's current
 * local position, so InitWithPlayViewPosition has to run before it. When a tween finishes,
 * onTweenFinished lowers the shared hurt counter, returns effectView to the pool and calls Reset,
 * which restores the default layout and restarts all cached tweeners.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class NumberEffectView : MonoBehaviour
{
    /// <summary>
    /// Each value is cast to int and compared with a tweener's tweenGroup. MyHurt is 3, which
    /// matches the group that SetMyTweenPos searches for.
    /// </summary>
    public enum EffectType
    {
        none,
        normalHurt,
        hardHurt,
        MyHurt
    }

    public enum ColorType
    {
        white,
        red,
        blue,
        green,
        brown,
    }


    public List<UISprite> NumberList;
    public UISprite SpType;
    public UISprite SpAdd;

    public GameObject     Container;
    public GameObject     effectView;
    TweenPosition myTweenPos;
    string        _numStr;

    UITweener[] tweeners;

    //纪录的TweenPosition设置
    Dictionary<TweenPosition, Vector3[]> tweenerInitSetting;

    /// <summary>
    /// Each prefix has one character appended to form a sprite name.
    /// </summary>
    readonly string green_name_pre = "JS_";
    readonly string red_name_pre   = "JS_0";
    readonly string green_add_pre  = "JS_0000";
    readonly string red_minus_pre  = "JS_000";

    public void SetType(string typeName, string namePrefix = "JS_0")
    {
        SpType.gameObject.SetActive(true);

    }
    public void ShowAdd(string typeName, string namePrefix = "")
    {
        // With an empty prefix, "-" selects red_minus_pre and any other typeName selects
        // green_add_pre.
        if (namePrefix == string.Empty)
        {
            if (typeName == "-")
            {
                namePrefix = red_minus_pre;
            }
            else
            {
                namePrefix = green_add_pre;
            }
        }
        SpAdd.gameObject.SetActive(true);
        SpAdd.spriteName = namePrefix;
        SpAdd.gameObject.SetActive(true);
    }

    /// <summary>
    /// For example, "125" with the default red gives sprites "JS_01", "JS_02" and "JS_05". Slots
    /// past the third are hidden, and characters beyond NumberList.Count are not shown.
    /// </summary>
    public void SetNumber(string numStr, ColorType colorType = ColorType.red, string namePrefix = "")
    {
        // A "0" value is logged but still displayed.
        if ("0".Equals(numStr))
            JZLog.LogError("NumberEffectView接收0的伤害", string.Empty);
        _numStr = numStr;
        if (namePrefix == string.Empty)
        {
            if (colorType == ColorType.green)
            {
                namePrefix = green_name_pre;
            }
            else
            {
                namePrefix = red_name_pre;
            }
        }

        for (int i = 0; i < NumberList.Count; i++)
        {
            if (numStr.Length > i)
            {
                NumberList[i].spriteName = namePrefix + numStr[i];
                NumberAddAlpha(NumberList[i]);
                NumberList[i].gameObject.SetActive(true);
            }
            else
            {
                NumberList[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Reuses or adds a TweenAlpha that holds full opacity for 0.7s and then fades to 0 over 1s. It
    /// restarts only when the sprite component is enabled.
    /// </summary>
    void NumberAddAlpha(UISprite NumberList)
    {
        var tAlpha = NumberList.gameObject.GetComponent<TweenAlpha>();
        if (tAlpha == null)
            tAlpha = NumberList.gameObject.AddComponent<TweenAlpha>();
        tAlpha.duration = 1f;
        tAlpha.delay    = 0.7f;
        tAlpha.from     = 1f;
        tAlpha.to       = 0f;
        tAlpha.enabled  = false;
        if (NumberList.enabled)
        {
            tAlpha.ResetToBeginning();
            tAlpha.PlayForward();
            tAlpha.Play();
        }
    }

    /// <summary>
    /// ColorType.white, and any value not listed, falls through to opaque white.
    /// </summary>
    Color GetColor(ColorType colorType)
    {
        if (colorType == ColorType.red)
        {
            return new Color(0.99f, 0.1f, 0.1f, 1);
        }
        else if (colorType == ColorType.blue)
        {
            return new Color(0.1f, 0.1f, 0.99f, 1);
        }
        else if (colorType == ColorType.green)
        {
            return new Color(0.1f, 0.99f, 0.1f, 1);
        }
        else if (colorType == ColorType.brown)
        {
            return new Color(0.99f, 0.72f, 0.11f, 1);
        }
        else
        {
            return new Color(1, 1, 1, 1);
        }
    }

    /// <summary>
    /// Runs in this order: lower the counter, recycle without delay, then Reset, which rewinds and
    /// replays the cached tweeners.
    /// </summary>
    public void onTweenFinished()
    {
        PlayerHurtAction.curHurtCount--;
        Pool.Recycle(effectView, false); //回收对象,不延时
        Reset();
    }

    /// <summary>
    /// 特效播放方式
    /// </summary>
    public void SetEffectType(EffectType type)
    {
        // Without includeInactive, only tweeners on active objects are switched here.
        var comp = base.gameObject.GetComponentsInChildren<UITweener>();
        foreach (var item in comp)
        {
            // Group 0 tweeners run with every effect type.
            if ((item.tweenGroup == (int) type) || (item.tweenGroup == 0))
            {
                Tween2LocalPosition(item);
                item.enabled = true;
            }
            else
            {
                item.enabled = false;
            }
        }
    }

    public void InitWithPlayViewPosition(Vector3 targetPosition)
    {
        base.gameObject.transform.localPosition = targetPosition;
    }

    void Awake()
    {
        // includeInactive is set so that tweeners on hidden children are also restarted by Reset.
        tweeners = this.gameObject.GetComponentsInChildren<UITweener>(true);
        RecordTweenPostionSetting();
    }

    public void Reset()
    {
        // Restores the default root, container and badge positions before the view goes back to
        // the pool.
        this.transform.localPosition      = new Vector3(0, 30, 0);
        Container.transform.localPosition = Vector3.zero;
        SpType.gameObject.SetActive(false);
        SpType.gameObject.transform.localPosition = new Vector3(0, 6, 0);
        SpAdd.gameObject.SetActive(false);
        SpAdd.gameObject.transform.localPosition = new Vector3(21, 6, 0);
        for (int i = 0; i < NumberList.Count; i++)
        {
            NumberList[i].gameObject.SetActive(false);
            NumberList[i].color = Color.white;
        }
        try
        {
            foreach (var tween in tweeners)
            {
                tween.ResetToBeginning();
                tween.PlayForward();
                tween.Play();
            }
        }
        catch (Exception)
        {
        }
    }

    void RecordTweenPostionSetting()
    {
        if (tweenerInitSetting == null)
        {
            tweenerInitSetting = new Dictionary<TweenPosition, Vector3[]>();
        }
        var tp = gameObject.GetComponentsInChildren<TweenPosition>(true);
        foreach (var item in tp)
        {
            tweenerInitSetting.Add(item, new Vector3[] {item.from, item.to});
        }
    }

    void Tween2LocalPosition(UITweener tweener)
    {
        if (tweener is TweenPosition)
        {
            TweenPosition pos = (TweenPosition) tweener;
            // For example, a recorded from of (0,0) with the root at (100,50) gives from (100,50).
            // z keeps its current value.
            pos.from.x = tweenerInitSetting[pos][0].x + gameObject.transform.localPosition.x;
            pos.from.y = tweenerInitSetting[pos][0].y + gameObject.transform.localPosition.y;
            pos.to.x   = tweenerInitSetting[pos][1].x + gameObject.transform.localPosition.x;
            pos.to.y   = tweenerInitSetting[pos][1].y + gameObject.transform.localPosition.y;
        }
    }

    /// <summary>
    /// Adds to the current values instead of the recorded ones, then places the root at the tween's
    /// start point.
    /// </summary>
    void MyHurtTween2LocalPostion(TweenPosition t)
    {
        t.from.x += gameObject.transform.localPosition.x;
        t.from.y += gameObject.transform.localPosition.y;
        t.to.x += gameObject.transform.localPosition.x;
        t.to.y += gameObject.transform.localPosition.y;
        gameObject.transform.localPosition = new Vector3(t.from.x, t.from.y, 0);
    }

    /// <summary>
    /// SetEffectType rebases the group-3 tween first, and SetMyTweenPos then overwrites its
    /// from/to.
    /// </summary>
    public void PlayMyHurt()
    {
       SpType.gameObject.SetActive(false);
        MusicManager.instance.playerHurtMusic(PlayerManager.me.career);
        SetEffectType(EffectType.MyHurt);
        SetMyTweenPos();
    }

    private void SetMyTweenPos()
    {
        gameObject.transform.localScale = Vector3.one * 0.2f;

        // The direction is opposite to the player's facing: facing right gives Vector3.left.
        Vector3 mltgp = !PlayerManager.PlayerView.AniControl.IsRightDirection() ? Vector3.right : Vector3.left;

        var comp = base.gameObject.GetComponentsInChildren<TweenPosition>();
        foreach (var item in comp)
        {
            // If several tweeners are in group 3, the last one found is kept. If none is found, a
            // value set by an earlier call remains.
            if (item.tweenGroup == 3)
            {
                myTweenPos = item;
            }
        }
        if (myTweenPos != null)
        {
            // For example, when facing right, from is (-30,30,0) and to is (-80,30,0), before the
            // local-position offset is added.
            myTweenPos.from = mltgp*30 + Vector3.up*30;
            myTweenPos.to = mltgp*80 + Vector3.up*30;
            MyHurtTween2LocalPostion(myTweenPos);
        }
    }
}
