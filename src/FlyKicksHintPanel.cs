/*
 * Counts down before a fly-shoe teleport and lets the player teleport at once or cancel. Callers
 * set the countdown and VIP level with SetInfo and the two callbacks with SetEvent before _Start
 * runs. _Start writes the hint text from those fields and starts a once-per-second UpdateButtonCd.
 * The countdown ending, a click on either button, or a stop-path-guide event each end the
 * countdown and close the panel.
 */
using UnityEngine;
using System;
using PrireLin.Managers;

public class FlyKicksHintPanel : Panel
{

    UIButton _aroundButton;
    UIButton _transferButton;
    UILabel _transferButtonDesc;
    UILabel _hintDesc;
    int _transferCd;
    int _transferVipLimit;
    Action _cdOverEvent;
    Action _cancelFlyEvent;
    protected override void _Start()
    {
        _aroundButton = UIUtil.GetChildByName<UIButton>(gameObject, "btnAround");
        _transferButton = UIUtil.GetChildByName<UIButton>(gameObject, "btnCheck");
        _transferButtonDesc = UIUtil.GetChildByName<UILabel>(gameObject, "txtButtonDesc");
        _hintDesc = UIUtil.GetChildByName<UILabel>(gameObject, "txtHintDesc");
        UIEventListener.Get(_aroundButton.gameObject).onClick = OnClickAround;
        UIEventListener.Get(_transferButton.gameObject).onClick = OnClickTransfer;
        PageInit();
        EventManager.instance.AddEventListener(ManagerTemplate<PathGuideManager>.instance, GameEvent.STOP_PATH_GUIDE, OnNavigationStop);
    }

    protected override void _OnDestroy()
    {
        EventManager.instance.RemoveEventListener(ManagerTemplate<PathGuideManager>.instance, GameEvent.STOP_PATH_GUIDE, OnNavigationStop);
    }

    void OnNavigationStop(params object[] args)
    {
        ClearPanel();
    }

    void PageInit()
    {
        _hintDesc.text = string.Concat(new object[] { "[a3bed1]即将进行飞鞋传送，请稍候", _transferCd, "秒[-]\n[fff8ad]（VIP", _transferVipLimit, "可立即传送）" });
        InvokeRepeating("UpdateButtonCd", 0f, 1);
    }

    void UpdateButtonCd()
    {
        // With cd 3 the button reads 3, 2, 1, 0 on the first four ticks, and the fifth tick (at
        // -1) runs the callback. Without a callback the panel stays open.
        if (_transferCd < 0)
        {
            CancelInvoke("UpdateButtonCd");
            if (null == _cdOverEvent)
                return;
            _cdOverEvent();
            ManagerTemplate<UIManager>.instance.CloseUIPanel(this);
        }
        else
        {
            _transferButtonDesc.text = "传送(" + _transferCd + ")";
            _transferCd--;
        }
    }

    void OnClickTransfer(GameObject go)
    {
        // Teleports immediately instead of waiting for the countdown.
        if (null != _cdOverEvent)
            _cdOverEvent();
        ClearPanel();
    }

    void OnClickAround(GameObject go)
    {
        if (null != _cancelFlyEvent)
            _cancelFlyEvent();
        ClearPanel();
    }

    void ClearPanel()
    {
        // Nulling the callbacks before closing keeps any later click from firing them again.
        _cdOverEvent = null;
        _cancelFlyEvent = null;
        CancelInvoke("UpdateButtonCd");
        ManagerTemplate<UIManager>.instance.CloseUIPanel(this);
    }

    public void SetInfo(int vipLimit, int cd)
    {
        _transferVipLimit = vipLimit;
        _transferCd = cd;
    }

    public void SetEvent(Action cdOverEvent, Action cancelFlyEvent)
    {
        _cdOverEvent = cdOverEvent;
        _cancelFlyEvent = cancelFlyEvent;
    }
}
