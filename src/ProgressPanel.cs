/*
 * Shows a progress bar that fills over a given number of seconds, measured against server time,
 * then runs an optional callback and closes itself. StartTimer sets the duration and finish time
 * and starts a per-frame coroutine. Any USER_INPUT event stops the coroutine and closes the panel
 * without running the callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using NetProtocol;
using Config;
using PrireLin.Managers;

public class ProgressPanel : Panel {
    private UILabel _txtProgress;
    private UISlider _slider;
    private Action _endAction;
    private long _finistTime;
    private long _duration;

    private void Awake() {
        _InitReference();
        _InitListener();
    }

    private void _InitReference() {
        _txtProgress = UIUtil.GetChildByName<UILabel>(gameObject, "txtProgress");
        _slider = UIUtil.GetChildByName<UISlider>(gameObject, "slider");
    }

    private void _InitListener() {
        EventManager.instance.AddEventListener(EventManager.instance, "USER_INPUT", _OnUserInput);
    }

    private void OnDestroy() {
        EventManager.instance.RemoveEventListener(EventManager.instance, "USER_INPUT", _OnUserInput);
    }

    private void _OnUserInput(params object[] args) {
        StopAllCoroutines();
        ManagerTemplate<UIManager>.instance.CloseUIPanel(this);
    }

    /// <summary>
    /// A zero duration sets the finish time to the current server time, so the first coroutine step
    /// goes straight to 100%.
    /// </summary>
    public void StartTimer(int duration, Action endAction = null) {
        // Seconds times 1000; _Reset adds this to the current server time to get the finish time.
        _duration = duration * 1000;
        _endAction = endAction;
        _Reset();
        StartCoroutine(UpdateTime());
    }

    private void _Reset() {
        _finistTime = ManagerTemplate<TimeManager>.instance.CurServerTime() + _duration;
        _slider.value = 0;
        _txtProgress.text = "0%";
    }

    private IEnumerator UpdateTime() {
        while (true) {
            if (_finistTime > ManagerTemplate<TimeManager>.instance.CurServerTime()) {
                // Remaining time, clamped to the duration. With 10000 total and 2500 left, the
                // label shows 75% and the slider 0.75.
                float lastTime = Mathf.Min(_finistTime - ManagerTemplate<TimeManager>.instance.CurServerTime(), _duration);
                _txtProgress.text = (int)((_duration - lastTime) * 100 / _duration) + "%";
                _slider.value = 1 - (lastTime * 1f / _duration * 1f);
                yield return 0;
            } else {
                _txtProgress.text = "100%";
                _slider.value = 1;
                // The callback runs, then one frame passes before the panel closes.
                if (_endAction != null) {
                    _endAction();
                }
                yield return 0;
                ManagerTemplate<UIManager>.instance.CloseUIPanel(this);
            }
        }
    }
}
