/*
 * Keeps the god armour pages, the armour red point and the shop view in step with the server's
 * armour data. On register it listens for the armour response protocol and the first-map-entry
 * event, and that first entry sends an info request through the armour command. Each response is
 * cached, stored on CrossServiceBattleManager, pushed to any open armour page and to the role
 * panel's armour view, and then used to recompute the red point. Click notifications redraw the
 * role view with the armour chosen on the manager. Fragment-change notifications refresh the
 * counts and the shop, then recompute the red point from the cached response.
 */
using NetProtocol;
using System;
using System.Collections.Generic;


public class RareWearMediator: PureMVC.Patterns.Mediator
{
    public static string NAME = "RareWearMediator";
    /// <summary>
    /// Stays false until the first response arrives, so that first response (for example the one
    /// sent on first map entry) is silent and only later ones play the furnace sound.
    /// </summary>
    private bool isInited = false;
    /// <summary>
    /// Looked up on every access, so it is null whenever the role panel is not open; every caller
    /// checks for null before each use.
    /// </summary>
    private RareWearView _UI
    {
        get
        {
            RoleComPanel _pt = (RoleComPanel)ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/BackPack/RoleComPanel");
            if (_pt)
                return _pt.GetComponentInChildren<RareWearView>();
            return null;
        }
    }
    /// <summary>
    /// Returns the shop panel when it is currently loaded, otherwise null; it is fetched fresh on
    /// each access.
    /// </summary>
    private ShopComPanel _ShopUI
    {
        get
        {
            ShopComPanel _shopui =  (ShopComPanel)ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/Npc/ShopComPanel");
            if (_shopui)
                return _shopui;
            return null;
        }
    }
    /// <summary>
    /// Last response received; SuipiComp reuses it to recompute the red point without sending a new
    /// request, and it is null until the first response.
    /// </summary>
    private GodArmorResp _respinfo;
    public RareWearMediator(object DataManager)
        : base(NAME)
    {
    }

    /// <summary>
    /// Only the notifications added here reach HandleNotification, so a new case there also needs
    /// its name added to this list.
    /// </summary>
    public override IList<String> ListNotificationInterests()
    {
        List<string> _list = new List<string>();
        _list.Add(RareWearNotes.RARE_WEAR_CLICK_ITEM);
        _list.Add(RareWearNotes.RARE_WEAR_SUIPI_COMP);
       
        return _list;
    }
    public override void HandleNotification(PureMVC.Interfaces.INotification notification)
    {
        switch (notification.Name)
        {
            case RareWearNotes.RARE_WEAR_CLICK_ITEM:
                ClickRareWear();
                break;
                case RareWearNotes.RARE_WEAR_SUIPI_COMP:
                SuipiComp();
                break;
        }
    }

    public override void OnRegister()
    {
        // Both listeners are removed in OnRemove with the same handlers, so registration and
        // removal must stay paired.
        PrireLin.Managers.ProtocolManager.instance.AddProtocolListent(CommandCode.GOD_ARMOR_RESP, OnGetRareWearInfoResp);
        PrireLin.Managers.EventManager.instance.AddEventListener(PrireLin.Managers.EventManager.instance, "FIRST_ENTER_MAP", FirstLoad, false, false);
    }
    public override void OnRemove()
    {
        PrireLin.Managers.ProtocolManager.instance.RemoveProtocolListent(CommandCode.GOD_ARMOR_RESP, OnGetRareWearInfoResp);
        PrireLin.Managers.EventManager.instance.RemoveEventListener(PrireLin.Managers.EventManager.instance, "FIRST_ENTER_MAP", FirstLoad);
    }
    /// <summary>
    /// 首登登陆也发送神甲请求信息（获取红点）
    /// </summary>
    private void FirstLoad(params object[] args)
    {
        // The reply comes back later through the GOD_ARMOR_RESP listener, which handles it in
        // OnGetRareWearInfoResp.
        this.SendNotification(RareWearCommand.NAME, null, RareWearNotes.RARE_WEAR_INFO_REQ);
        ManagerTemplate<RewardManager>.instance.GetWheelPanelInfoReq();
    }

    private void OnGetRareWearInfoResp(params object[] args)
    {
        if (isInited)
        {
            MusicManager.instance.furnaceSuccinctMusic();
        }
        isInited = true;

        // The payload is read from args[1]; if it is not a GodArmorResp, the as cast yields null
        // and nothing below is updated.
        GodArmorResp resp = (args[1] as GodArmorResp);
        if (resp != null)
        {
           _respinfo = resp;
            ManagerTemplate<CrossServiceBattleManager>.instance.godArmorResp = resp;
            // An open armour page shows a training's result at once (its slider animates between refreshes).
            Panel rarePanel = ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/RareEquip/RareComPanel");
            if (rarePanel != null)
                rarePanel.GetComponentInChildren<NewRareWearView>(true).refreshPanel(resp);
            if (_UI != null)
                _UI.nRareWearListShow(resp);
           
            // The red point runs after the views are refreshed and uses the same response.
            ShineForRareWear(resp);
        }
    }
    /// <summary>
    /// 为红点发光
    /// </summary>
    private void ShineForRareWear(GodArmorResp resp)
    {
        // Sets the point to 1 at the first item that has a config and passes ShowRedPointForLoard,
        // otherwise to 0; a null response or empty item list also gives 0. Example: items [A, B]
        // where A has no config and B qualifies gives 1, with the loop stopping at B.
        if (resp != null)
        {
            for (int i = 0; i < resp.item_infos.Length; i++)
            {
                Config.GodEquipData _configdata = ManagerTemplate<CrossServiceBattleManager>.instance.GetCfgByIDandLV(resp.item_infos[i].id,resp.item_infos[i].lv);
                if (_configdata!=null)
                {
                    if (ManagerTemplate<CrossServiceBattleManager>.instance.ShowRedPointForLoard(resp.item_infos[i], _configdata))
                    {
                        ManagerTemplate<RedPointManager>.instance.updateRedPoint("ROLE_RARE_WEAR", 1);
                        return;
                    }
                }
            }
        }
        ManagerTemplate<RedPointManager>.instance.updateRedPoint("ROLE_RARE_WEAR", 0);

    }
    private void ClickRareWear()
    {
        // Redraws with the config currently chosen on the manager, which the list view is expected
        // to set before sending the click note.
        if(_UI!=null)
        _UI.nRefreshPanel(ManagerTemplate<CrossServiceBattleManager>.instance.ChoiceRareWear);
    }


    private void SuipiComp()
    {
        if (_UI != null)
        {
            _UI.SuipiComp();
            _UI.Shine();
        }
        if (_ShopUI != null)
            _ShopUI.nShopView.UpdateRefreshInfo();
        // Before the first response _respinfo is null, so the red point is left unchanged here.
        if (_respinfo!=null)
        {
            ShineForRareWear(_respinfo);
        }
    }

 
}
