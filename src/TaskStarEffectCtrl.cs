/*
 * Animates a row of star sprites for a task rating and sizes a UISprite bar at 36 pixels per star.
 * ShowStarEffect chooses the path: a rise steps through up-stars one at a time on Invoke timers, a
 * drop plays the lost down-stars together, and an equal count plays a one-time shine. Shared
 * counters carry the progress between the timed calls, and each new animation first cancels any
 * pending timers. The parameterless Reset, called by name through Invoke, hides every star and
 * clears the showing flag.
 */
using UnityEngine;
using System.Collections.Generic;

public class TaskStarEffectCtrl : MonoBehaviour
{
    public GameObject StarUp;
    public GameObject StarDown;

    private UISprite _sprite;
    private bool _isShowing = false;
    private int _currentCount = 0;
    private int _needShowCount = 0;
    private int _beenShowCount = 0;
    /// <summary>
    /// Filled in Start from the StarUp and StarDown children; the effects assume at least ten of
    /// each.
    /// </summary>
    private List<tk2dSpriteAnimator> upStars = new List<tk2dSpriteAnimator>();
    private List<tk2dSpriteAnimator> downStars = new List<tk2dSpriteAnimator>();

    void Start()
    {
        var starslist = StarUp.GetComponentsInChildren<tk2dSpriteAnimator>();
        for (int i = 0; i < starslist.Length; i++)
        {
            upStars.Add(starslist[i]);
            starslist[i].gameObject.SetActive(false);
        }
        starslist = StarDown.GetComponentsInChildren<tk2dSpriteAnimator>();
        for (int i = 0; i < starslist.Length; i++)
        {
            downStars.Add(starslist[i]);
            starslist[i].gameObject.SetActive(false);
        }
    }

    public void ShowFiveStarEffect(int targetCount, UISprite star = null)//显示任务满星 只播放前10颗星的动画
    {
        // Keeps the previously used sprite when none is passed.
        _sprite = star ?? _sprite;
        _isShowing = true;
        _needShowCount = 10;
        CancelInvoke("ShowStarUp");
        CancelInvoke("ShowStarDown");
        CancelInvoke("Reset");
        // Hides the stars without clearing _isShowing, which stays set until the timed Reset runs.
        Reset(true);        
        for (int i = 0; i < _needShowCount; i++)
        {
            upStars[i].gameObject.SetActive(true);
            upStars[i].Stop();
            upStars[i].Play();
        }
        Invoke("Reset", 0.8f);
        _needShowCount = 0;
        // The counter is already zero, so the width comes from targetCount, for example 5 gives
        // 180 pixels, unless guild task data overrides it.
        SetRealityStarValue(targetCount);
    }

    public void ShowStarEffect(int currentCount, int targetCount, UISprite star = null)
    {
        _sprite = star ?? _sprite;
        this._currentCount = currentCount;
        if (targetCount > currentCount)//播放星星上升动画
        {
            if (upStars == null || upStars.Count < 10)
                return;
            _isShowing = true;
            PlayStarUpEffect(targetCount);
        }
        else if (targetCount < currentCount)//播放星星下降动画
        {
            if (downStars == null || downStars.Count < 10)
                return;
            _isShowing = true;
            PlayStarDownEffect(targetCount, currentCount);
        }
        else //播放星星闪耀动画
        {
            // A shine starts only when no other effect is pending or playing.
            if (_needShowCount == 0 && !_isShowing)
            {
                _needShowCount = targetCount;
                ShowOnceEffect();
            }
        }
    }

    /// <summary>
    /// Needed because Invoke can call only a method without parameters.
    /// </summary>
    void Reset()
    {
        Reset(false);
    }

    void Reset(bool firstReset)
    {
        foreach (var star in upStars)
        {
            star.gameObject.SetActive(false);
        }
        foreach (var star in downStars)
        {
            star.gameObject.SetActive(false);
        }
        if (firstReset)
            return;
        _isShowing = false;
    }

    void ShowOnceEffect()
    {
        CancelInvoke("Reset");
        Reset(true);
        for (int i = 0; i < _needShowCount; i++)
        {
            upStars[i].gameObject.SetActive(true);
            upStars[i].Stop();
            upStars[i].Play();
        }
        Invoke("Reset", 1f);
        _needShowCount = 0;
    }

    /// <summary>
    /// A count of -1 means use _needShowCount. For example, 3 stars give 108 pixels. A non-null
    /// GetBangHuiTaskData result always takes precedence.
    /// </summary>
    void SetRealityStarValue(int count=-1)
    {
        var taskInfo = ManagerTemplate<TaskManager>.instance.GetBangHuiTaskData();
        if (taskInfo != null)
        {
            _sprite.width = 36 * taskInfo.star;
            return;
        }
        else
        {
            _sprite.width = count != -1 ? 36 * count : 36 * _needShowCount;
        }
    }
    /// <summary>
    /// Re-invokes itself one star at a time. For example, going from 2 to 5 stars lights indices 2,
    /// 3 and 4, each 0.065 s apart, with the bar widening to 36×n−1 pixels. The counter is then set
    /// to 11 as a marker, and 0.38 s later all five stars replay together at the final width.
    /// </summary>
    void ShowStarUp()
    {
        if (_beenShowCount > 10)//这里是一次性显示五星
        {
            Reset(true);
            for (int i = 0; i < _needShowCount; i++)
            {
                upStars[i].gameObject.SetActive(true);
                upStars[i].Stop();
                upStars[i].Play();
            }
            if (_sprite != null)
            {
                // Called before _needShowCount is zeroed, so the width uses the target count.
                SetRealityStarValue();
            }
            _needShowCount = 0;
            _beenShowCount = 0;
            Invoke("Reset", 1f);
            return;
        }
        else if (_beenShowCount < 10)
        {
            upStars[_beenShowCount].gameObject.SetActive(true);
            upStars[_beenShowCount].Stop();
            upStars[_beenShowCount].Play();
            _sprite.width = _beenShowCount <= 0 ? 0 : 36 * _beenShowCount - 1;               
        }
        _beenShowCount++;
        if (_beenShowCount == _needShowCount)
        {
            _beenShowCount = 11;
            Invoke("ShowStarUp", 0.38f);
            return;
        }
        Invoke("ShowStarUp", 0.065f);
    }

    void PlayStarUpEffect(int num)
    {
        if (upStars.Count < num)
            return;
        CancelInvoke("ShowStarUp");
        CancelInvoke("ShowStarDown");
        CancelInvoke("Reset");
        Reset(true);
        _needShowCount = num;
        // Stepping begins at the current count, so only the newly gained stars animate one by one.
        _beenShowCount = _currentCount;
        ShowStarUp();
    }

    void ShowStarDown()
    {
        Reset(true);
        // Plays only the lost stars. For example, going from 5 to 2 plays indices 4, 3 and 2.
        for (int i = _beenShowCount - 1; i >= _needShowCount; i--)
        {
            downStars[i].gameObject.SetActive(true);
            downStars[i].Stop();
            downStars[i].Play();
        }
        if (_sprite != null)
        {
            SetRealityStarValue();
        }
        _needShowCount = 0;
        _beenShowCount = 0;
        Invoke("Reset", 0.5f);
    }

    void PlayStarDownEffect(int num, int current)
    {
        if (num >= current)
            return;
        if (downStars.Count < num)
            return;
        CancelInvoke("ShowStarDown");
        CancelInvoke("ShowStarUp");
        CancelInvoke("Reset");
        Reset(true);
        _needShowCount = num;
        _beenShowCount = current;
        ShowStarDown();
    }
}
