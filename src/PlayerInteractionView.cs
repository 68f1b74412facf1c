/*
 * Drives a popup of actions on another player: friend, blacklist, chat, profile, party, trade and
 * guild. _Init binds every button and sets the party buttons once, based on whether the party
 * panel is open. UpdateInteractionTempData then stores the target player and sets the friend and
 * blacklist buttons. The action handlers read that stored player, send a PureMVC notification or a
 * protocol message, and usually close the panel through UIManager.
 */
using UnityEngine;

using PureMVC.Patterns;
using PureMVC.Interfaces;
using NetProtocol;
using PrireLin.Managers;

public class PlayerInteractionView : Panel
{

    public UIButton btnDeleteFriend;
    public UIButton btnAddFriend;
    public UIButton btnChat;
    public UIButton btnCheckInfo;
    public UIButton btnJoinParty;
    public UIButton btnTrade;
    public UIButton btnClose;
    public UIButton btnGuild;
    public UIButton btnAddBlack;
    public UIButton btnRemoveBlack;
    public UIButton btnDelegatePartyLeader;
    public UIGrid uiGrid;

    /// <summary>
    /// The player every action targets. It is null until UpdateInteractionTempData runs, and each
    /// handler that uses it checks it for null first.
    /// </summary>
    PlayerAllInfo myplayerinfo;

    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(btnAddFriend).onClick = OnClickbtnAddFriend;
        Pool.GetComponent<UIEventListener>(btnDeleteFriend).onClick = OnClickbtnDeleteFriend;
        Pool.GetComponent<UIEventListener>(btnChat).onClick = OnClickbtnChat;
        Pool.GetComponent<UIEventListener>(btnCheckInfo).onClick = OnClickbtnCheckInfo;
        Pool.GetComponent<UIEventListener>(btnJoinParty).onClick = OnClickbtnJoinParty;
        Pool.GetComponent<UIEventListener>(btnDelegatePartyLeader).onClick = OnClickbtnDelegatePartyLeader;
        Pool.GetComponent<UIEventListener>(btnTrade).onClick = OnClickbtnTrade;
        Pool.GetComponent<UIEventListener>(btnClose).onClick = OnClickbtnClose;
        Pool.GetComponent<UIEventListener>(btnGuild).onClick = OnClickbtnGuild;
        Pool.GetComponent<UIEventListener>(btnAddBlack).onClick = OnClickbtnAddBlack;
        Pool.GetComponent<UIEventListener>(btnRemoveBlack).onClick = OnClickbtnRemoveBlack;

        // Both party buttons start hidden, and at most one is turned back on below.
        btnJoinParty.gameObject.SetActive(false);
        btnDelegatePartyLeader.gameObject.SetActive(false);
        PartyPanel PP = ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/Party/PartyPanel") as PartyPanel;
        // If the party panel is not found, the join/invite button is shown. If it is found,
        // delegation is shown only when the leader's id equals the local player's id; a null
        // leader leaves both buttons hidden.
        if(PP == null)
        {
            btnJoinParty.gameObject.SetActive(true);
        }
        else
        {
            PlayerTeamMemberInfo leaderinfo = ManagerTemplate<PartyManager>.instance.GetLeaderInfo();
            if (leaderinfo != null && leaderinfo.id == PlayerManager.me.id)
            {
                btnDelegatePartyLeader.gameObject.SetActive(true);                
            }
        }
        // Repositioning after the visibility changes lets the grid lay out only the active
        // buttons.
        uiGrid.Reposition();          

    }

    bool isShowJoinParty()
    {
        bool ret = true;
        if(ManagerTemplate<FightManager>.instance.selectedTarget != null)
        {
            PlayerVO TargetPlayerData = ManagerTemplate<FightManager>.instance.selectedTarget.GetComponent<PlayerVO>();
            if(null != TargetPlayerData)
            {
                if(TargetPlayerData.team_id == 0 || ManagerTemplate<PartyManager>.instance.GetTeamInfoResp() == null)
                {
                    if(ManagerTemplate<PartyManager>.instance.IsPartyFull())
                    {
                        ret = false;
                    }
                }
                else
                {
                    ret = false;
                }
            }
        }
        else
        {
            ret = false;
        }
        return ret;
    }

    void OnClickbtnRemoveBlack(GameObject go)
    {
        if(myplayerinfo != null)
        {
            ManagerTemplate<SocialManager>.instance.RemovePlayerFromBlackList(myplayerinfo.id);
        }
        OnClickbtnClose(go);
    }

    void OnClickbtnAddBlack(GameObject go)
    {
        if(myplayerinfo != null)
        {
            ManagerTemplate<SocialManager>.instance.AddPlayerToBlackList(myplayerinfo.id);
        }
        OnClickbtnClose(go);
    }

    /// <summary>
    /// Passing the same object again returns at once, so friend or blacklist changes made since the
    /// last call are not reflected.
    /// </summary>
    public void UpdateInteractionTempData(PlayerAllInfo playerinfo)
    {
        if(myplayerinfo == playerinfo)
            return;
        myplayerinfo = playerinfo;

        //透明时,关闭界面
        if(myplayerinfo.type != 0)
        {
            // Any nonzero type closes this panel and skips the button updates. The player is still
            // stored, so passing the same object again returns early.
            ManagerTemplate<UIManager>.instance.CloseUIPanel(this, true);
            return;
        }

        // Each pair shows only its add or its remove button, based on SocialManager's state at
        // this moment.
        bool isfriend = ManagerTemplate<SocialManager>.instance.IsMyFriend(myplayerinfo.id);
        btnDeleteFriend.gameObject.SetActive(isfriend);
        btnAddFriend.gameObject.SetActive(!isfriend);
        bool isInblack = ManagerTemplate<SocialManager>.instance.IsInBlackList(myplayerinfo.id);
        btnAddBlack.gameObject.SetActive(!isInblack);
        btnRemoveBlack.gameObject.SetActive(isInblack);
    }   

    void OnClickbtnDeleteFriend(GameObject go)
    {
        if(myplayerinfo != null)
        {
            ManagerTemplate<SocialManager>.instance.DeleteFriend(myplayerinfo.id);
            OnClickbtnClose(go);
        }
    }

    void OnClickbtnAddFriend(GameObject go)
    {
        if(myplayerinfo != null)
        { 
            FriendAddReq req = new FriendAddReq();
            req.ids = new long[]{myplayerinfo.id};
            Facade.Instance.SendNotification(Social_NewCommand.NAME, req, "_SOCIAL_ADD_FRIEND");
            OnClickbtnClose(null);
        }
    }

    void OnClickbtnChat(GameObject go)
    {        
        if(myplayerinfo != null)
        {
            // Carries the target's id, nickname and VIP level, plus an opening message looked up
            // by key.
            ChatPrivateOBJ chatvo = new ChatPrivateOBJ();
            chatvo.playerID = myplayerinfo.id;
            chatvo.playerName = myplayerinfo.nick_name;
            chatvo.playerVIP = myplayerinfo.vip;

            chatvo.message = OTManager.Get("chat_onebyone");

            Facade.Instance.SendNotification("CHAT_PRIVATE", chatvo);
            OnClickbtnClose(null);
        }
    }

    void OnClickbtnCheckInfo(GameObject go)
    {
        if(myplayerinfo != null)
        {
            Facade.Instance.SendNotification("CHECKPLAYER_REQ_TARGET_DATA", myplayerinfo.id);
            OnClickbtnClose(null);
        }
    }

    void OnClickbtnDelegatePartyLeader(GameObject go)
    {
        if(myplayerinfo != null)
        {
            // The loop does not stop at a match, so with duplicate ids the last one wins. A target
            // not in the party sends nothing.
            PlayerTeamMemberInfo petitioninfo = null;
            var info = ManagerTemplate<PartyManager>.instance.GetListMember();
            for (int i = 0; i < info.Count; i++)
            {
                if (info[i].id == myplayerinfo.id)
                {
                    petitioninfo = info[i];                    
                }
            }
            if (petitioninfo != null)
            {
                // Leadership is assigned only when the member's state is 1. In every case, even
                // with no stored player, the panel closes at the end.
                if(petitioninfo.state == 1)
                {
                    PlayerAppointTeamerReq req = new PlayerAppointTeamerReq();
                    req.player_id = petitioninfo.id;
                    Facade.Instance.SendNotification(PartyCommand.NAME, req, "PARTY_ASSIGN_LEADER");
                }
                else
                {
                    TipsManager.ShowTip(3562); 
                }
            }
        }
        OnClickbtnClose(null);
    }

    void OnClickbtnJoinParty(GameObject go)
    {
        // The action is gated on function index 30. When that check fails, the configured open
        // hint is shown if a config exists, and the panel stays open.
        if (ManagerTemplate<PlayerManager>.instance.CheckOwnFunction(30))
        {
            if (myplayerinfo == null) return;
            // In a party, only the leader may invite, and not while activity_state is 1. Both
            // checks return early and leave the panel open.
            if (ManagerTemplate<PartyManager>.instance.IsInParty())
            {
                if (!ManagerTemplate<PartyManager>.instance.IsMeLeader())
                {
                    TipsManager.ShowTip("只有队长可以进行邀请");
                    return;
                }
                if (ManagerTemplate<PartyManager>.instance.GetTeamInfoResp().activity_state == 1) //活动中
                {
                    TipsManager.ShowTip("已在副本中，无法邀请对方");
                    return;
                }
                // An invite needs room in the party and a target whose team_id is 0. A target
                // already in a team gets its own tip, and a full party shows tip 262.
                if (!ManagerTemplate<PartyManager>.instance.IsPartyFull() && myplayerinfo.team_id == 0)
                {//人数未满且对方无队伍

                    PlayerInviteReq req = new PlayerInviteReq();
                    req.player_id = myplayerinfo.id;//被邀请玩家id
                    Facade.Instance.SendNotification(PartyCommand.NAME, req, "PARTY_INVITE_TARGET");
                    TipsManager.ShowTip(3564);
                }
                else if (myplayerinfo.team_id != 0)
                {
                    TipsManager.ShowTip("对方已有队伍");
                }
                else
                {
                    TipsManager.ShowTip(262);
                }
            }
            else if (myplayerinfo.team_id == 0)
            {
                // Outside a party, a target with team_id 0 is invited directly. Otherwise a
                // petition is sent to join the target's team.
                PlayerInviteReq req = new PlayerInviteReq();
                req.player_id = myplayerinfo.id;
                Facade.Instance.SendNotification(PartyCommand.NAME, req, "PARTY_INVITE_TARGET");
                TipsManager.ShowTip(3564);
            }
            else
            {
                PlayerPetitionReq req = new PlayerPetitionReq();
                req.team_id = myplayerinfo.team_id;
                Facade.Instance.SendNotification(PartyCommand.NAME, req, "PARTY_APPLY_TEAM");
                TipsManager.ShowTip(3564);
            }
            // Every outcome that does not return early reaches this line, so the panel closes even
            // when only a tip was shown.
            OnClickbtnClose(null);
        }
        else
        {
            var functionCfg = ManagerTemplate<UIManager>.instance.GetFuncCfgWithOpenIndex(30);
            if(functionCfg != null)
                TipsManager.ShowTip(functionCfg.openHint);
        }
    }
    void OnClickbtnTrade(GameObject go)
    {
        // The level check comes before the null check, so a player below level 40 sees the tip
        // even when no target is stored.
        if (PlayerManager.me.lv < 40)
        {
            TipsManager.ShowTip("等级不足,等级达到" + 40 + "级后可用");
            return;
        }
        if (myplayerinfo != null)
        {
            TransactionRequestReq req = new TransactionRequestReq();
            req.player_id = myplayerinfo.id;
            TipsManager.ShowTip(1001007);
            // Trade is sent straight through ProtocolManager rather than as a Facade notification.
            // The tip is shown before sending.
            ProtocolManager.instance.SendMessage(CommandCode.TRANSACTION_REQUEST_REQ, req);
            OnClickbtnClose(null);
        }

    }

    void OnClickbtnClose(GameObject go)
    {
        // The panel is closed by its prefab path, so the go argument is ignored and callers may
        // pass null.
        ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/PlayerInteraction/PlayerInteractionPanel", true);
    }

    void OnClickbtnGuild(GameObject go)
    {
        if (myplayerinfo != null)
        {
            bool isleader = ManagerTemplate<GuildManager>.instance.CanEditAppliednew();
            if (isleader)
            {
                // The invite is sent only while the current member count is below the maximum. At
                // or above it, tip 2105 shows and the panel stays open, as it does for tip 3814.
                if (ManagerTemplate<GuildManager>.instance.guildInfo.num_cur < ManagerTemplate<GuildManager>.instance.guildInfo.num_max)
                {
                    PetitionPlayerReq req = new PetitionPlayerReq();
                    long[] ids = new long[] { myplayerinfo.id };
                    req.pids = ids;
                    Facade.Instance.SendNotification(GuildCommand.NAME, req, "GUILD_PETITION_PLAYER");

                    OnClickbtnClose(null);
                }
                else
                {
                    TipsManager.ShowTip(2105);
                }
            }
            else
            {
                TipsManager.ShowTip(3814);
            }
        }
    }

}
