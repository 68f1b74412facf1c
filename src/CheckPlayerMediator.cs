/*
 * Drives the check-another-player flow. A CHECKPLAYER_REQ_TARGET_DATA notification carrying a
 * player id sends two requests through CheckPlayerCommand: one for the full info and one for the
 * goods. The full-info reply is only cached. The goods reply opens the panel and fills it from
 * that cache and the received list, so what is shown is whichever info reply was cached last.
 */
using System;
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using PrireLin.Managers;

public class CheckPlayerMediator : Mediator
{
    public static string NAME = "CheckPlayerMediator";
    private CheckPlayerScene _scene;
    string tempTargetName = string.Empty;
    /// <summary>
    /// Holds the latest full-info reply. It starts as an empty response and each
    /// CHECKPLAYER_GET_OTHER_ALL_INFO notification replaces it.
    /// </summary>
    NetProtocol.PlayerGetOtherPlayerInfoResp tempTargetAllData = new NetProtocol.PlayerGetOtherPlayerInfoResp();

    /// <summary>
    /// Looks the panel up by its prefab path on every access. The `as` cast gives null when the
    /// lookup does not return a CheckPlayerPanel.
    /// </summary>
    private CheckPlayerPanel _UI
    {
        get
        {
            return ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/CheckPlayer/CheckPlayerPanel") as CheckPlayerPanel;
        }
    }
    /// <summary>
    /// The data argument is not used; only the fixed NAME reaches the base.
    /// </summary>
    public CheckPlayerMediator(System.Object data) : base(NAME) { }
    public override IList<string> ListNotificationInterests()
    {
        List<string> retList = new List<string>();
        retList.Add(CheckPlayerNotes.CHECKPLAYER_REQ_TARGET_DATA);

        retList.Add(CheckPlayerNotes.CHECKPLAYER_GET_EQUIP_LIST);
        retList.Add(CheckPlayerNotes.CHECKPLAYER_GET_OTHER_ALL_INFO);
        return retList;
    }
    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case CheckPlayerNotes.CHECKPLAYER_REQ_TARGET_DATA:
                // The body must be a boxed Int64 id. Any other boxed type throws
                // InvalidCastException when it is unboxed here.
                OnReqTargetData((System.Int64)notification.Body);
                break;
            case CheckPlayerNotes.CHECKPLAYER_GET_EQUIP_LIST:
                OnGetEquipList((List<InvGameItem>)notification.Body);
                break;
            case CheckPlayerNotes.CHECKPLAYER_GET_OTHER_ALL_INFO:
                OnGetOtherAllInfo((NetProtocol.PlayerGetOtherPlayerInfoResp)notification.Body);
                break;
        }
    }

    void OnGetOtherAllInfo(NetProtocol.PlayerGetOtherPlayerInfoResp allinfo)
    {
        tempTargetAllData = allinfo;
    }

    void OnReqTargetData(Int64 id)
    {
        NetProtocol.PlayerGetOtherPlayerInfoReq info = new NetProtocol.PlayerGetOtherPlayerInfoReq();
        info.id = id;
        // Both requests use the same command name. The notification type tells them apart, and
        // CheckPlayerCommand switches on it.
        SendNotification(CheckPlayerCommand.NAME, info, CheckPlayerNotes.CHECKPLAYER_REQ_OTHER_ALL_INFO);

        NetProtocol.GoodsOtherPlayerGoodsReq tempinfo = new NetProtocol.GoodsOtherPlayerGoodsReq();
        tempinfo.id = id;
        SendNotification(CheckPlayerCommand.NAME, tempinfo, CheckPlayerNotes.CHECKPLAYER_REQ_EQUIP_LIST);
    }

    void OnGetEquipList(List<InvGameItem> list)
    {
        // The panel is shown first so that the _UI lookup below can find it.
        ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/CheckPlayer/CheckPlayerPanel", false, string.Empty, 0, null, 100, false);
        if (_UI != null)
        {
            // A guild id of 0 means the player has no guild, so the guild block is hidden.
            if (tempTargetAllData.player_info.guild_id != 0)
            {
                _UI.GuildInfo.SetActive(true);
                _UI.txtGuildName.text = tempTargetAllData.player_info.guild_name;
                // The position number is appended to a text key. For example, position 2 becomes
                // guild_member_position2, which OTManager then resolves.
                string otstr = "guild_member_position" + tempTargetAllData.player_info.guild_pos.ToString();
                _UI.txtGuildPos.text = OTManager.instance.GetOT(otstr);
            }
            else 
                _UI.GuildInfo.SetActive(false);
            _UI.txtNickName.text = tempTargetAllData.player_info.nick_name;
            _UI.txtPlayerLv.text = "Lv" + tempTargetAllData.player_info.lv;

            _UI.rollPlayerPow.RollNumFromBegin(tempTargetAllData.player_info.power);
            _UI.txtPower.text = tempTargetAllData.player_info.power.ToString();
            // Old equipment is cleared before the new list is stored and each item is equipped in
            // list order.
            _UI.equipment.ClearEquip();
            _UI.equipment.allEquips = list;

            ManagerTemplate<PlayerManager>.instance.checkingPlayerStrenInfo = tempTargetAllData.player_info.stren;

            foreach (InvGameItem item in list)
            {
                _UI.equipment.Equip(item);
            }

            // Shows the target's properties against those of the local player, PlayerManager.me.
            _UI.roleProperty.UpdatePlayerProperty_compare(tempTargetAllData.player_info, PlayerManager.me);

            // Copies the outlook array into a new list, because UpdateRoleView takes a list.
            List<NetProtocol.OutlookPopertyList> outlooklist = new List<NetProtocol.OutlookPopertyList>(tempTargetAllData.player_info.outlook_property);
            _UI.roleEquipView.UpdateRoleView(outlooklist, tempTargetAllData.player_info.career, tempTargetAllData.player_info.sex, string.Empty);
            _UI.checkinfo.UpdateSuitInfo(tempTargetAllData.player_info, list);
        }
    }

    public override void OnRegister()
    {
    }

    public override void OnRemove()
    {
    }
}
