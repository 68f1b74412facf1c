/*
 * Connects the VIP notes to the UI manager's panels. The show note toggles the VIP panel open or
 * closed, the update note refreshes the panel if it is loaded, and the tips note shows the tips
 * panel. The VIP panel is looked up by prefab path on each access rather than held, so _UI is null
 * whenever the manager has no VipView at that path.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using PrireLin.Managers;
using NetProtocol;
using PrireLin;

public class VipMediator : Mediator
{
    public static string NAME = "VipMediator";

    private VipScene _scene;

    private VipView _UI
    {
        get { return ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/Vip/VipPanel") as VipView; }
    }

    public VipMediator(object data)
        : base(NAME)
    {
    }

    public override IList<string> ListNotificationInterests()
    {
        List<string> notification = new List<string>();
        // These literals equal VipNotes.SHOW_PANEL and VipNotes.UPDATE_PANEL; a note left out of
        // this list never reaches HandleNotification.
        notification.Add("vip_show_panels");
        notification.Add("vip_update_panel");
        notification.Add(VipNotes.SHOP_VIP_TIPS);

        return notification;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case VipNotes.SHOW_PANEL:
                OnShowPanel();
                break;
            case VipNotes.UPDATE_PANEL:
                OnUpdatePanel();
                break;
            case VipNotes.SHOP_VIP_TIPS:
                OnShowVipTips();
                break;
        }
    }

    private void OnShowVipTips()
    {
        var panel = ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/Vip/VipTips") as VipTips;
        // Reuses a tips panel the manager already has instead of asking it to show a second one.
        if (panel)
        {
            panel.Show();
        }
        else
        {
            ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Vip/VipTips", false);
        }
    }

    private void OnUpdatePanel()
    {
        if (_UI)
        {
            _UI.UpdatePanel();
        }
    }

    private void OnShowPanel()
    {
        // Acts as a toggle, so the same note closes the panel when it is already showing;
        // VipView's OnClose sends this note for that reason.
        if (!ManagerTemplate<UIManager>.instance.isPanelShow("UI/Prefab/Vip/VipPanel"))
        {
            ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Vip/VipPanel");
        }
        else
        {
            ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/Vip/VipPanel");
        }
    }

    public override void OnRegister()
    {
    }

    public override void OnRemove()
    {
    }
}
