/*
 * Shows the cross-server queue countdown. Open closes the daily activity panel before showing this
 * one. Update reads the remaining queue time every frame and redraws the text. Once the time goes
 * negative it shows 0 and disables itself. ReSetTime zeroes the queue cooldown and closes the
 * panel.
 */
using UnityEngine;
using PrireLin.Managers;

public class CampWarWaitPanel :  MonoBehaviour
{
    private UILabel mLabelTips;
    private UIButton mButtonOK;

    public static void Open()
    {
        ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/DailyActivity/DailyActivityPanel", true);
        ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/CampWar/CampWarWaitPanel", true, string.Empty, 0, null, 100, false);
    }

    public static void ReSetTime()
    {
        KuaFuCD.Instance().SetPaiDuiCD(0.0f);
        ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/CampWar/CampWarWaitPanel", true);
    }

    void Awake()
    {
        mLabelTips = UIUtil.FindFromChild<UILabel>(gameObject, "main/Label");
        mButtonOK = UIUtil.FindFromChild<UIButton>(gameObject, "main/btnOK");
        mLabelTips.text = string.Empty;
        UIEventListener.Get(mButtonOK.gameObject).onClick = OnButtonOK;
    }

    void Update()
    {
        // The remaining time is truncated to whole seconds, so 12.7 shows as 12.
        int time = (int)KuaFuCD.Instance().GetPaiDuiCD();
        if (time >= 0)
        {
            RefreshTipsText(time);
        }
        else
        {
            // Disabling the component stops further Update calls, so the text stays at 0.
            enabled = false;
            RefreshTipsText(0);
        }
    }

    private void RefreshTipsText(int iSecond)
    {
        // Above 60 seconds the time is split into minutes and seconds, so 125 shows 2分5秒; at 60 or
        // below plain seconds are shown.
        if (iSecond > 60)
        {
            mLabelTips.text = string.Format("{0}您正在进入[-]{1}【跨服战场】[-]{2}请稍候\n剩余时间：{3}{4}分{5}秒[-]", ColorConst.colorStringA
                , ColorConst.colorStringC, ColorConst.colorStringA, ColorConst.colorString05, (iSecond / 60), iSecond % 60);

        }
        else
        {
            mLabelTips.text = "排队中...\n剩余时间：" + iSecond + "秒";
        }
    }

    private void OnButtonOK(GameObject go)
    {
        ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/CampWar/CampWarWaitPanel", true);
    }
}
