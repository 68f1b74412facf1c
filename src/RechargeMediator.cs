/*
 * Opens and closes the recharge panel and the free-amount dialog in response to RechargeNotes
 * notifications, and refreshes the open panel on request. Each show note toggles its panel: if
 * UIManager reports it as shown, it is closed, otherwise it is opened. RechargeItem sends the
 * free-dialog note, and RechargeView.OnClose sends the show-panel note.
 */
using System.Collections;
using System.Collections.Generic;
using PrireLin.Managers;
using PureMVC.Patterns;
using PureMVC.Interfaces;

public class RechargeMediator : Mediator
{
    public static string NAME = "RechargeMediator";

    public RechargeMediator(object data) : base(NAME)
    {
        
    }

    /// <summary>
    /// Looked up from UIManager on every access, so it is null while the recharge panel is not
    /// open.
    /// </summary>
    private RechargeView _UI {
        get
        {
            return ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/Recharge/RechargePanel") as RechargeView;
        }
    }

    private RechargeScene _scene;

    //监听事件列表
    public override IList<string> ListNotificationInterests()
    {
        List<string> lstNotifyTitle = new List<string>();
        lstNotifyTitle.Add(RechargeNotes.SHOW_PANEL);
        lstNotifyTitle.Add(RechargeNotes.UPDATE_PANEL);
        lstNotifyTitle.Add(RechargeNotes.SHOW_FREE_RECHARGE_DIALOG);

        return lstNotifyTitle;
    }

    //消息触发
    public override void HandleNotification(INotification notification)
    {
        // Dispatches on Name. For SHOW_PANEL, the body is cast with "as", so anything other than a
        // CloseParam arrives as null and is passed on as null to ShowUIPanel.
        switch (notification.Name)
        {
            case RechargeNotes.SHOW_PANEL:
            CloseParam closeParam = notification.Body as CloseParam;
            OnShowPanel(closeParam);
            break;
            case RechargeNotes.UPDATE_PANEL:
            OnUpdatePanel();
            break;
            case RechargeNotes.SHOW_FREE_RECHARGE_DIALOG:
            OnShowFreeRechargeDialog();
            break;
        }
    }

    private void OnShowFreeRechargeDialog()
    {
        if (ManagerTemplate<UIManager>.instance.isPanelShow("UI/Prefab/Recharge/FreeRechargeDialog"))
        {
            ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/Recharge/FreeRechargeDialog", true);
        }
        else
        {
            ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Recharge/FreeRechargeDialog", false);
        }
    }

    private void OnUpdatePanel()
    {
        // Unity's bool conversion skips the refresh when no recharge panel is open.
        if(_UI)
        {
            _UI.UpdatePanel();
        }
    }

    private void OnShowPanel(CloseParam closeParam)
    {
        if (ManagerTemplate<UIManager>.instance.isPanelShow("UI/Prefab/Recharge/RechargePanel"))
        {
            ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/Recharge/RechargePanel", true);
        }
        else
        {
            ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Recharge/RechargePanel", true, string.Empty, 0,closeParam);
        }
    }

    /// <summary>
    /// 注册Mediator 执行于RegisterMediator时
    /// </summary>
    public override void OnRegister()
    {
        
    }

    /// <summary>
    /// 撤销Mediator 执行于RemoveMediator时
    /// </summary>
    public override void OnRemove()
    {
        
    }
    
}
