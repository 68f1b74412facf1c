/*
 * Cycles a UISprite through a list of sprite names at a fixed interval while the object is
 * enabled. OnEnable starts a repeating invoke only when a sprite exists and there is more than one
 * name. OnDisable cancels it, and _invoke stops a second schedule from being added. The index is
 * kept across a disable, so playback resumes where it stopped.
 */
using System.Collections.Generic;
using UnityEngine;

public class UISpriteAnimator : MonoBehaviour
{
    /// <summary>
    /// 播放间隔时间
    /// </summary>
    public float interval;

    /// <summary>
    /// 播放精灵序列
    /// </summary>
    public List<string> sprites;

    private UISprite _mSprite;  //精灵组件

    private int index;  //精灵序列播放下标

    private bool _invoke;   //本次播放是否在执行

    private void Awake()
    {
        _mSprite = GetComponent<UISprite>();
        if (null == _mSprite)
        {
            JZLog.Log(" ========>> 没有挂载UISprite脚本");
        }
        else if (null == sprites || sprites.Count < 1)
        {
            JZLog.Log(" =========>> 没有精灵序列");
        }
    }

    private void OnEnable()
    {
        if (!_invoke && null != _mSprite && null != sprites && sprites.Count > 1)
        {
            _invoke = true;
            // The first frame change comes one interval after enabling; interval is in seconds.
            InvokeRepeating("_DoAnimation", interval, interval);
        }
    }

    private void OnDisable()
    {
        if (_invoke)
        {
            CancelInvoke("_DoAnimation");
            _invoke = false;
        }  
    }

    private void _DoAnimation()
    {
        // The index is incremented, then wrapped. With 3 sprites it goes 0, 1, 2, 0, so the first
        // tick shows entry 1, not entry 0.
        index = ++index % sprites.Count;
        _mSprite.spriteName = sprites[index];
    }
}
