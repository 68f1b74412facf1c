/*
 * Main settings panel. It holds references to the four settings sub-views, the item picker panel
 * and the tab toggles. _FunPanel selects a tab by page name. The close button sends
 * SHOW_SETTING_PANEL, and ShowSettingItemPanel shows or hides the picker.
 */
using UnityEngine;
using PureMVC.Patterns;

/// <summary>
/// 设置主界面
/// </summary>
public class SettingPanelView : Panel {

    #region UI component
    public AutoAtkSettingView AutoATKView;
    public SysSettingView SysSettingView;
    public PicSettingView PicSettingView;
    public AutoPickSettingView AutoPickSettingView;
    public UIButton BtnClose;
    public SettingItemPanel SettingItemPanel;

    public UIToggle BtnAutoATK;
    public UIToggle BtnSys;
    public UIToggle PicSys;
    public UIToggle PickSys;
    #endregion

    #region Life cycle

    void Awake() {
        Pool.GetComponent<UIEventListener>(BtnClose).onClick = OnClickClose;
    }

    public void ShowSettingItemPanel(bool isShow)
    {
        SettingItemPanel.gameObject.SetActive(isShow);
    }

    public override void _FunPanel(string funType)
    {
        // funType is compared with the enum name ("AutoATK" or "Sys"), not its number. Any other
        // value leaves the tabs as they are.
        if (funType == SubPage.AutoATK.ToString())
        {
            this.BtnAutoATK.value = true;
        }
        else if (funType == SubPage.Sys.ToString())
        {
            this.BtnSys.value = true;
        }
    }

    

    void OnClickClose(GameObject go) {
        Facade.Instance.SendNotification("SHOW_SETTING_PANEL");
    }

    #endregion

    /// <summary>
    /// Only the names are used, through ToString in _FunPanel.
    /// </summary>
    public enum SubPage
    {
        AutoATK = 1,
        Sys = 2
    }
}
