/*
 * Panel with a rob-flag button, which sends CAMPWAR_ROB_FLAG_REQ through CampWarCommand, and a
 * close button. CampWarProxy also closes this panel when the rob response has status 1.
 */
using UnityEngine;
using PureMVC.Patterns;

public class CampWarFlagPanel : Panel
{
    public UIButton btnRobFlag = null;
    public UIButton btnClose = null;
    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(btnRobFlag).onClick = OnClickbtnRobFlg;
        Pool.GetComponent<UIEventListener>(btnClose).onClick = OnClickbtnClose;
        }

    void OnClickbtnClose(GameObject go)
    {
        ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/CampWar/CampWarFlagPanel", true);
    }

    void OnClickbtnRobFlg(GameObject go)
    {
        Facade.Instance.SendNotification(CampWarCommand.NAME, null, "CAMPWAR_ROB_FLAG_REQ");
    }
}
