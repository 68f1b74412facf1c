/*
 * Shows a hint text with confirm and cancel buttons; each button runs its optional callback and
 * then closes the panel. SetInfo can also start a countdown, after which Update closes the panel
 * and runs the expiry callback.
 */
using System;
using UnityEngine;

public class SimpleHintPanel : Panel
{
    public UIButton CheckButton;
    public UIButton CancelButton;
    public UILabel DescLabel;

    Action _check;
    Action _cancel;
    Action _cdOver;
    /// <summary>
    /// -100 means no countdown; any other value counts Update calls.
    /// </summary>
    int _panelCd = -100;

    protected override void _Awake()
    {
        UIEventListener.Get(CheckButton.gameObject).onClick = OnClickCheck;
        UIEventListener.Get(CancelButton.gameObject).onClick = OnClickCancel;
    }

    void OnClickCancel(GameObject go)
    {
        if (_cancel != null) _cancel();
        ClosePanel();
    }

    void OnClickCheck(GameObject go)
    {
        if (_check != null) _check();
        ClosePanel();
    }

    void ClosePanel()
    {
        UIManager.instance.CloseUIPanel(this, true);
    }

    void Update()
    {
        if (_panelCd == -100) return;
        if (_panelCd-- <= 0)
        {
            ClosePanel();
            if (_cdOver != null) _cdOver();
        }
    }

    public void SetInfo(string desc, Action clickCheck = null, Action clickCancel = null, Action cdOver = null, int cd = -100)
    {
        DescLabel.text = desc;
        _check = clickCheck;
        _cancel = clickCancel;
        _cdOver = cdOver;
        // cd is turned into 30 Update calls per unit. For example, cd 2 gives 60, and the close
        // happens on the 61st Update.
        _panelCd = (cd != -100) ? (cd * 30) : cd;
    }
}
