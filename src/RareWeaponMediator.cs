/*
 * OnRegister subscribes the two protocol replies and the first-map-entry event, and OnRemove drops
 * the same handlers, so the mediator must be registered before the first map entry for the initial
 * requests to go out. Replies with a non-zero status are dropped. FindView looks up the panel on
 * each call instead of holding a reference, so view updates are skipped while it is closed.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using PrireLin.Managers;
using NetProtocol;

/// <summary>
/// Keeps the god-weapon state: on the first map entry it asks for the weapon (15564) and
/// refining (15569) info; each reply is stored in CrossServiceBattleManager, drives the red
/// points and redraws the weapon / refining views of the rare-equipment panel when it is open.
/// </summary>
public class RareWeaponMediator : Mediator
{
    /// <summary>
    /// new hides the base Mediator NAME; registration and lookup use this value.
    /// </summary>
    public new static string NAME = "RareWeaponMediator";
    private const string PANEL = "UI/Prefab/RareEquip/RareComPanel";

    /// <summary>
    /// data is ignored; only the name reaches the base.
    /// </summary>
    public RareWeaponMediator(object data) : base(NAME)
    {
    }

    private T FindView<T>() where T : UnityEngine.Component
    {
        Panel panel = ManagerTemplate<UIManager>.instance.getPanel(PANEL);
        // GetComponentInChildren skips inactive objects, so a hidden view also yields null.
        return panel != null ? panel.GetComponentInChildren<T>() : null;
    }

    public override IList<string> ListNotificationInterests()
    {
        List<string> list = new List<string>();
        list.Add(RareWeaponNotes.RARE_WEAPON_REFRESH_CLICK_ITEM);
        return list;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case RareWeaponNotes.RARE_WEAPON_REFRESH_CLICK_ITEM:
                RareWeaponRefreshView view = FindView<RareWeaponRefreshView>();
                // The click note only reaches the refresh view while the panel is open.
                if (view != null) view.ClickItemForRefresh();
                break;
        }
    }

    public override void OnRegister()
    {
        ProtocolManager.instance.AddProtocolListent(CommandCode.GOD_WEAPON_INFO_RESP, OnGodWeaponInfoResp);
        ProtocolManager.instance.AddProtocolListent(CommandCode.GOD_WEAPON_PRAC_INFO_RESP, OnGodWeaponPracInfoResp);
        EventManager.instance.AddEventListener(EventManager.instance, "FIRST_ENTER_MAP", FirstLoad, false, false);
    }

    public override void OnRemove()
    {
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.GOD_WEAPON_INFO_RESP, OnGodWeaponInfoResp);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.GOD_WEAPON_PRAC_INFO_RESP, OnGodWeaponPracInfoResp);
        EventManager.instance.RemoveEventListener(EventManager.instance, "FIRST_ENTER_MAP", FirstLoad);
    }

    private void FirstLoad(params object[] args)
    {
        // Both requests go through RareWeaponCommand one after the other, with no body.
        SendNotification(RareWeaponCommand.NAME, null, RareWeaponNotes.RARE_WEAPON_INFO_REQ);
        SendNotification(RareWeaponCommand.NAME, null, RareWeaponNotes.RARE_WEAPON_REFRESH_INFO_REQ);
    }

    private void OnGodWeaponInfoResp(params object[] args)
    {
        // args[0] must be a boxed int status, and args[1] the reply object.
        if ((int)args[0] != 0) return;
        GodWeaponInfoResp resp = args[1] as GodWeaponInfoResp;
        if (resp == null) return;
        // Stored first, so the manager holds the latest reply even when the panel is closed.
        ManagerTemplate<CrossServiceBattleManager>.instance.godWeaponInfoResp = resp;
        GodEquipLogic.godWeaponLevelUpRedPoint(resp);
        RareWeaponView view = FindView<RareWeaponView>();
        if (view != null) view.UpdatePanel(resp);
    }

    private void OnGodWeaponPracInfoResp(params object[] args)
    {
        if ((int)args[0] != 0) return;
        GodWeaponPracInfoResp resp = args[1] as GodWeaponPracInfoResp;
        if (resp == null) return;
        ManagerTemplate<CrossServiceBattleManager>.instance.godWeaponPracInfoResp = resp;
        GodEquipLogic.godWeaponPraticeRedPoint(resp);
        RareWeaponRefreshView view = FindView<RareWeaponRefreshView>();
        if (view != null) view.UpdatePanel(resp);
    }
}
