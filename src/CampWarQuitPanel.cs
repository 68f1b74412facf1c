/*
 * Confirms leaving a battle early. Open shows the panel and stores the quit action. Awake finds
 * the label and buttons by child path and sets the warning text. OK closes the panel, runs the
 * stored action once and sets a 300-second escape cooldown; Cancel only closes.
 */
using System;
using UnityEngine;

public class CampWarQuitPanel : Panel
{
    private UILabel mLabelTips;
    private UIButton mButtonOK;
    private UIButton mButtonCancel;
    public Action mAction;

    public static void Open(Action actionQuit)//开启一个退出的界面
    {
        GameObject obj = ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/CampWar/CampWarQuitPanel", true, string.Empty, 0, null, 100, false);
        CampWarQuitPanel panel = obj.GetComponent<CampWarQuitPanel>();
        panel.mAction = actionQuit;
    }

    void Awake()
    {
        // These child paths must match the prefab layout; the fields are looked up here, not
        // assigned in the editor.
        mLabelTips = UIUtil.FindFromChild<UILabel>(gameObject, "main/Label");
        mButtonOK = UIUtil.FindFromChild<UIButton>(gameObject, "main/btnOK");
        mButtonCancel = UIUtil.FindFromChild<UIButton>(gameObject, "main/btnCancel");
        mLabelTips.text = string.Empty;
        UIEventListener.Get(mButtonOK.gameObject).onClick = OnButtonOK;
        UIEventListener.Get(mButtonCancel.gameObject).onClick = OnButtonCancel;

        Initialize();
    }

    void Initialize()
    {
        string str = "\t战斗还未结束，提前退出将会在一段时间内无法再次进入战场。是否确认退出？";
        mLabelTips.text = str;
    }

    private void OnButtonOK(GameObject go)
    {
        ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/CampWar/CampWarQuitPanel", true);

        if (mAction != null)
        {
            mAction();
            // The action is cleared after it runs, so a second OK press cannot repeat it.
            mAction = null;
        }

        // The cooldown is set even when no action was stored.
        KuaFuCD.Instance().SetTaoPaoCD(300f);
    }

    private void OnButtonCancel(GameObject go)
    {
        ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/CampWar/CampWarQuitPanel", true);
    }

}
