/*
 * Runs a confirmation panel for changing scenes, with a place name, detail text, an optional
 * middle text and an optional "don't show again" toggle. The caller fills the labels with SetInfo
 * and sets EnterDelegate or CancleDelegate. Each button runs its callback and then closes the
 * panel through UIManager. OnClose clears both callbacks, so each opening needs them set again.
 * The toggle writes the inverse of its value into SettingManager's quick-recover tips setting.
 */
using PrireLin.Managers;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Config;
public class ChangeSecenePanel : UIViewBase
{
    public UILabel placeName;
    public UILabel Detial;
    public UILabel MiddleContext;
    public UIButton EnterBtn;
    public UIButton CancleBtn;

    public Action EnterDelegate;
    public Action CancleDelegate;
    /// <summary>
    /// Local position for MiddleContext when the tips toggle is hidden. detialPos2 (y 90) is used
    /// instead when the toggle is shown.
    /// </summary>
    private Vector3 detialPos1 = new Vector3(0.00f, 55.00f, 0.00f);
    private Vector3 detialPos2 = new Vector3(0.00f, 90.00f, 0.00f);

    public UIToggle tipsToggle;


    /// <summary>
    /// Wires the click listeners and the toggle callback once. They call the handlers below for the
    /// whole life of the component.
    /// </summary>
    public void Awake()
    {
        Pool.GetComponent<UIEventListener>(EnterBtn).onClick = OnClickEnterBtn;
        Pool.GetComponent<UIEventListener>(CancleBtn).onClick = OnClickCloseBtn;
        EventDelegate.Add(tipsToggle.onChange, onChangeToggle);
    }

    /// <summary>
    /// The toggle is a "don't show" box: when it is checked, isShowQuickRecoverTips becomes false.
    /// </summary>
    void onChangeToggle()
    {
        SettingManager.instance.isShowQuickRecoverTips = !tipsToggle.value;
    }

    void OnClickEnterBtn(GameObject go)
    {
        StartCoroutine(YieldEnter());
    }

    /// <summary>
    /// Waits one frame before running the enter callback, so it runs on the next frame and not
    /// inside the click handler. It then closes the panel.
    /// </summary>
    IEnumerator YieldEnter()
    {
        yield return null;
        if (EnterDelegate != null)
            EnterDelegate();
        OnClose();
    }

    /// <summary>
    /// Cancel runs its callback at once, with no frame delay, and then closes.
    /// </summary>
    void OnClickCloseBtn(GameObject go)
    {
        if (CancleDelegate != null)
            CancleDelegate();
        OnClose();
    }

    public void SetInfo(string sceneName, string detial, string middleContext = "", bool isShowTips = false)
    {
        placeName.text = sceneName;
        Detial.text = detial;
        // Unity's object bool check skips MiddleContext when no label is assigned. In that case
        // middleContext and the layout choice are ignored.
        if (MiddleContext)
        {
            MiddleContext.text = middleContext;
            MiddleContext.transform.localPosition = isShowTips ? detialPos2 : detialPos1;
        }
        tipsToggle.gameObject.SetActive(isShowTips);
        if (isShowTips)
        {
            // Shows the stored setting inverted, to match onChangeToggle. If tips are currently
            // shown, the box starts unchecked.
            tipsToggle.value = !SettingManager.instance.isShowQuickRecoverTips;
        }
    }

    void OnClose()
    {
        EnterDelegate = null;
        CancleDelegate = null;
        ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/ChangeSecenePanel/ChangeSecenePanel");
    }


}
