/*
 * PureMVC mediator for the role panel. On ROLE_SHOW_PANEL it opens or closes the RoleComPanel
 * prefab; on equipment-change and player-info notifications it refreshes the open RolePanel's
 * equipment, info and property views. It also listens for PlayerManager's UPDATE_PLAYER_INFO event
 * from OnRegister until OnRemove, and that event refreshes the panel through a delayed call. Every
 * refresh first checks that RolePanel.Instance() is non-null and active in the hierarchy, so
 * nothing is updated while the panel is closed.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using PrireLin.Managers;
using System.Collections.Generic;


public class RoleMediator : Mediator
{
    new public static string NAME = "RoleMediator";

    private RolePropertyView propertyView;

    /// <summary>
    /// Resolved through RolePanel.Instance() on every read, so it reflects whether the panel exists
    /// at that moment; callers test it for null each time.
    /// </summary>
    private RolePanel _UI
    {
        get
        {
            return RolePanel.Instance();
        }
    }

    public RoleMediator(object data)
        : base(NAME)
    {

    }

    public override IList<string> ListNotificationInterests()
    {
        List<string> res = new List<string>();
        res.Add("ROLE_SHOW_PANEL");
        res.Add(ItemCommand.EQUIP_CHANGE);
        res.Add(ItemCommand.ROLE_WING_UPDATE);
        res.Add(CommandEvent.ROLE_UDPATE_PLAYER_INFO);
        return res;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "ROLE_SHOW_PANEL":
                OnShowRolePanel();
                break;
            case ItemCommand.EQUIP_CHANGE:
                OnEquipChange();
                break;
            case CommandEvent.ROLE_UDPATE_PLAYER_INFO:
                OnUpdatePlayerInfo();
                break;
            default:
                break;
        }
    }

    ////  更改穿戴装备  //////////////////////////////////
    private void OnEquipChange()
    {
        if (_UI == null) return;
        if (_UI.gameObject.activeInHierarchy)
        {
            _UI.roleInfo.UpdateEquip(ManagerTemplate<ItemManager>.instance.EquipList);
            _UI.roleEquip.UpdateEquipView(PlayerManager.PlayerVO);
        }
    }

    private void OnUpdatePlayerInfo()
    {
        if (_UI == null) return;
        if (_UI.gameObject.activeInHierarchy)
        {
            _UI.UpdateInfo();
        }
    }

    private void OnShowRolePanel()
    {
        // Acts as a toggle: shows the panel when it is hidden and closes it when it is shown.
        if (ManagerTemplate<UIManager>.instance.isPanelShow("UI/Prefab/BackPack/RoleComPanel") == false)
        {
            ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/BackPack/RoleComPanel", true, "0", 0, null, 100, false);
        }
        else
        {
            ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/BackPack/RoleComPanel", true);
        }
    }

    public override void OnRegister()
    {
        EventManager.instance.AddEventListener(ManagerTemplate<PlayerManager>.instance, "UPDATE_PLAYER_INFO", _OnPlayerInfoUpdate, false, false);
    }

    public override void OnRemove()
    {
        // Must mirror OnRegister's target, event name and handler so that the listener added there
        // is the one removed.
        EventManager.instance.RemoveEventListener(ManagerTemplate<PlayerManager>.instance, "UPDATE_PLAYER_INFO", _OnPlayerInfoUpdate);
    }

    private void _OnPlayerInfoUpdate(params object[] args)
    {
        if (_UI == null)
        {
            return;
        }
        if (_UI.gameObject.activeInHierarchy)
        {
            // The refresh runs later through DelayCallManager. The callback therefore checks the
            // panel and its parts again, since they can be gone by the time it runs.
            DelayCallManager.Instance().AddDelay(delegate(object msgArg)
            {
                if (_UI == null) return;
                if (_UI.roleProperty == null) return;
                if (_UI.roleInfo == null) return;
                _UI.roleProperty.UpdateProperty_Dynamic(PlayerManager.me);
                _UI.roleInfo.UpdatePlayerInfo(PlayerManager.me);
            }, null, 10, true, false, true);
        }
    }
}
