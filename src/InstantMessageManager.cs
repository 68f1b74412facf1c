/*
 * Collects social and party notices from the server into messageList: team invites and
 * applications, friend requests and recommendations, guild and ally invitations, and adventure
 * help invites. It then signals listeners through EventManager. Each protocol handler treats
 * args[0] as a status code (0 means success) and args[1] as the response payload. When the
 * "INSTNATMESSAGE_REPLY_MSG" event arrives with one of the queued messages, the manager sends the
 * matching accept request through the PureMVC facade, removes the message and asks the panel to
 * refresh. OnInit registers every listener and OnDispose removes the same set.
 */
using System;
using System.Collections.Generic;
using PrireLin.Managers;
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

/// <summary>
/// messageInfo is the display text and also the key used to drop duplicates. InstantMessageProtocol
/// is the CommandCode that decides how a reply is handled. InstantMessageBody holds the payload
/// object whose type depends on that code.
/// </summary>
public class InstantMessage
{
    public string messageInfo = string.Empty;
    public int InstantMessageProtocol;
    public object InstantMessageBody;
    public long messagecode;
}

public class InstantMessageManager : ManagerTemplate<InstantMessageManager>
{
    /// <summary>
    /// Holds pending messages in arrival order. Re-adding a message with the same text moves it to
    /// the end.
    /// </summary>
    public List<InstantMessage> messageList = new List<InstantMessage>();
    public TimeCounter timecounter;
    

    protected override void OnInit()
    {
        ProtocolManager.instance.AddProtocolListent(CommandCode.PLAYER_INVOTE_INFO_RESP, _OnGetInviteRequest);
        ProtocolManager.instance.AddProtocolListent(CommandCode.PLAYER_PETITION_INFO_RESP, _OnGetApplyRequest);
        ProtocolManager.instance.AddProtocolListent(CommandCode.FRIEND_ADD_FRIEND_NOTICE_RESP, _OnGetAddFriendRequest);
        ProtocolManager.instance.AddProtocolListent(CommandCode.RELATIONSHIP_BEINVOTE_LIST_RESP, _OnBeinvoteRequest);
        ProtocolManager.instance.AddProtocolListent(CommandCode.PETITION_PLAYER_RESP, _OnGuildRequest);
        ProtocolManager.instance.AddProtocolListent(CommandCode.DUNGEON_ADVENTURE_INVITE_RESP, _OnQiyuHelpRequest);
        ProtocolManager.instance.AddProtocolListent(CommandCode.FRIEND_RECOMMEND_RESP, _OnFriendRecommendReq);
        ProtocolManager.instance.AddProtocolListent(CommandCode.PLAYER_MAX_POWER_RESP, _OnPlayerMaxPowerResp);    

        EventManager.instance.AddEventListener(EventManager.instance, "INSTNATMESSAGE_REPLY_MSG", _OnReplyMsg);
    }

    protected override void OnDispose()
    {
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.PLAYER_INVOTE_INFO_RESP, _OnGetInviteRequest);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.PLAYER_PETITION_INFO_RESP, _OnGetApplyRequest);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.FRIEND_ADD_FRIEND_NOTICE_RESP, _OnGetAddFriendRequest);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.FRIEND_RECOMMEND_RESP, _OnFriendRecommendReq);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.RELATIONSHIP_BEINVOTE_LIST_RESP, _OnBeinvoteRequest);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.PETITION_PLAYER_RESP, _OnGuildRequest);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.DUNGEON_ADVENTURE_INVITE_RESP, _OnQiyuHelpRequest);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.PLAYER_MAX_POWER_RESP, _OnPlayerMaxPowerResp);

        EventManager.instance.RemoveEventListener(EventManager.instance, "INSTNATMESSAGE_REPLY_MSG", _OnReplyMsg);
    }

    //清除消息队列
    public void ClearMsgList()
    {
        // This assigns a new list instead of clearing the old one, so any reference still held to
        // the previous list keeps its items.
        messageList = new List<InstantMessage>();
    }

    void _OnPlayerMaxPowerResp(params object[] args)
    {
        // Unlike the other handlers, this one reads the payload without checking the status in
        // args[0].
        PlayerMaxPowerResp pdr = args[1] as PlayerMaxPowerResp;
        FightPowerView.show(pdr.power, pdr.gt);
    }

    void _OnReplyMsg(params object[] args)
    {
        // The body is cast to the type that goes with the message's protocol code. Every branch
        // below answers with acceptance (agree_or_reject or type set to 1).
        InstantMessage msg = args[0] as InstantMessage;
        //处理组队邀请
        if (msg.InstantMessageProtocol == CommandCode.PLAYER_INVOTE_INFO_RESP)
        {
            var receiveBody = msg.InstantMessageBody as PlayerInvoteInfoResp;
            var toServer = new PlayerRespondInviteReq();
            toServer.agree_or_reject = 1;
            toServer.team_id = receiveBody.team_id;
            Facade.Instance.SendNotification(PartyCommand.NAME, toServer, "PARTY_REPLY_INVITE");
        }
        //处理组队申请
        if (msg.InstantMessageProtocol == CommandCode.PLAYER_PETITION_INFO_RESP)
        {
            var receiveBody = msg.InstantMessageBody as PlayerPetitionInfoResp;
            var toServer = new PlayerRespondPetitionReq();
            toServer.agree_or_reject = 1;
            toServer.player_id = receiveBody.player_id;
            Facade.Instance.SendNotification(PartyCommand.NAME, toServer, "PARTY_REPLY_APPLY_TEAM");
        }

        //处理盟友邀请
        if (msg.InstantMessageProtocol == CommandCode.RELATIONSHIP_BEINVOTE_LIST_RESP)
        {
            // An ally invite is not answered directly. Only the guild id is sent on, to request
            // that guild's info.
            var receiveBody = msg.InstantMessageBody as GuildIdName;
            Facade.Instance.SendNotification(GuildCommand.NAME, receiveBody.guildid, "GUILD_GET_INFO_BANGPAI");
        }
        if (msg.InstantMessageProtocol == CommandCode.FRIEND_ADD_FRIEND_NOTICE_RESP)
        {
            var receiveBody = msg.InstantMessageBody as FriendAddFriendNoticeResp;
            var toServer = new FriendAddReq();
            toServer.ids = new Int64[] { receiveBody.id };
            Facade.Instance.SendNotification(Social_NewCommand.NAME, toServer, "_SOCIAL_ADD_FRIEND");
        }

        if (msg.InstantMessageProtocol == CommandCode.FRIEND_RECOMMEND_RESP)
        {
            var receiveBody = msg.InstantMessageBody as FriendInfo;
            var toServer = new FriendAddReq();
            toServer.ids = new Int64[] { receiveBody.id };
            Facade.Instance.SendNotification(Social_NewCommand.NAME, toServer, "_SOCIAL_ADD_FRIEND");
        }


        //处理公会申请
        if (msg.InstantMessageProtocol == CommandCode.PETITION_PLAYER_RESP)
        {
            var receiveBody = msg.InstantMessageBody as PetitionPlayerResp;
            var toServer = new ResponsePetitionReq();
            toServer.type = 1;
            toServer.guild_id = receiveBody.guild_id;
            Facade.Instance.SendNotification(GuildCommand.NAME, toServer, "GUILD_PETITION_COMP");

            // When the player already has a guild after accepting, this returns before removal, so
            // the message stays in messageList and no refresh notification is sent.
            if (PlayerManager.me.guild_id > 0)
                return;
        }

        if (msg.InstantMessageProtocol == CommandCode.DUNGEON_ADVENTURE_INVITE_RESP)
        {
            var invitem = msg.InstantMessageBody as DungeonAdventureInviteResp;
            var toServer = new DungeonAdventureResponseReq();
            toServer.adventure_id = invitem.adventure_id;
            toServer.owner_id = invitem.owner_id;
            Facade.Instance.SendNotification(DungeonsCommand.NAME, toServer, "ENCOUNTER_RESPONSE_HELP_REQ");          
        }

        // Remove matches by reference, which works because the event passes the same
        // InstantMessage object that is held in the list.
        messageList.Remove(msg);
        Facade.Instance.SendNotification("INSTANTMESSAGE_REF_PANEL");
    }

    void _OnBeinvoteRequest(params object[] args)
    {
        if ((int)args[0] == 0)
        {
            DaltaVo.Log("------ _OnBeinvoteReques ------", string.Empty);

            var resp = args[1] as RelationshipBeinvoteListResp;
            // Adds one message per inviting guild. AddInstantMessage replaces any entry with
            // identical text, so repeated invites from the same guild do not pile up.
            for (int i = 0; i < resp.invote_guild_id.Length; i++)
            {
                var gs = resp.invote_guild_id[i];
                var str = gs.guildname + "邀请您成为盟友";
                AddInstantMessage(CommandCode.RELATIONSHIP_BEINVOTE_LIST_RESP, gs, str);
            }
        }
    }

    void _OnGetAddFriendRequest(params object[] args)
    {
        if ((int)args[0] == 0)
        {
            DaltaVo.Log("------ _OnGetAddFriendReques ------", string.Empty);

            var resp = args[1] as FriendAddFriendNoticeResp;
            // Status 1 marks the notice as already read, so it is neither shown nor queued.
            if (resp.status == 1)  // 1已读
            {
                return;
            }
            var str = resp.name + "请求加您为好友";
            TipsManager.ShowTip(3044, resp.name);
            AddInstantMessage(CommandCode.FRIEND_ADD_FRIEND_NOTICE_RESP, args[1], str);
        }
    }

    void _OnFriendRecommendReq(params object[] args)
    {
        var resp = args[1] as FriendRecommendResp;
        // A recommendation is skipped when a pending recommendation or add-friend notice carries
        // the same player name. Names are compared, not ids.
        foreach (FriendInfo item in resp.friend_info)
        {
            bool hav = false;
            foreach (var msg in messageList)
            {
                if (msg.InstantMessageProtocol == CommandCode.FRIEND_RECOMMEND_RESP)
                {
                    FriendInfo msginfo = msg.InstantMessageBody as FriendInfo;
                    if (msginfo.name == item.name)
                    {
                        hav = true;
                        break;
                    }
                }
                else if (msg.InstantMessageProtocol == CommandCode.FRIEND_ADD_FRIEND_NOTICE_RESP)
                {
                    FriendAddFriendNoticeResp msginfo = msg.InstantMessageBody as FriendAddFriendNoticeResp;
                    if (msginfo.name == item.name)
                    {
                        hav = true;
                        break;
                    }
                }
            }
            if (hav)
                continue;

            var str = item.name + "请求加您为好友";
            AddInstantMessage(CommandCode.FRIEND_RECOMMEND_RESP, item, str);

        }
        // Recommendations do not dispatch one by one, so a single event fires here after the
        // batch. For example, 3 recommendations with 1 duplicate add 2 messages and fire once. The
        // event fires even if nothing was added.
        ReceiveMessage();
    }

    void _OnGetTransactionRequest(params object[] args)
    {
        if ((int)args[0] == 0)
        {
            DaltaVo.Log("------ _OnGetTransactionReques ------", string.Empty);

            var resp = args[1] as TransactionRequestInfoResp;
            var str = resp.invoter_name + "请求您交易";
            TipsManager.ShowTip(str);
            AddInstantMessage(CommandCode.TRANSACTION_REQUEST_INFO_RESP, args[1], str);
        }
    }

    void _OnGuildRequest(params object[] args)
    {
        if ((int)args[0] == 0)
        {
            DaltaVo.Log("------ _OnGuildRequest ------", string.Empty);
            var rs = args[1] as PetitionPlayerResp;
            // showAction queues the invite. It is handed to SetInfo as its last callback, while
            // the confirm callback sends the acceptance straight away.
            Action showAction = () =>
            {
                var str = "[44fd6c]" + rs.nick_name + "  [-]邀请您加入公会【[44fd6c]" + rs.guild_name + "[-]】";
                TipsManager.ShowTip(str);
                AddInstantMessage(CommandCode.PETITION_PLAYER_RESP, args[1], str);
            };
            GameObject go = UIManager.instance.ShowUIPanel("UI/Prefab/Common/SimpleHintpanel");
            // If the hint panel or its component cannot be obtained, the invite is neither shown
            // nor queued.
            if (go == null)
                return;
            var p = go.GetComponent<SimpleHintPanel>();
            if (p == null)
                return;
            p.SetInfo("[44fd6c]" + rs.nick_name + "  [-]邀请您加入公会【[44fd6c]" + rs.guild_name + "[-]】", () =>
            {
                var toServer = new ResponsePetitionReq();
                toServer.type = 1;
                toServer.guild_id = rs.guild_id;
                Facade.Instance.SendNotification(GuildCommand.NAME, toServer, "GUILD_PETITION_COMP");
            }, null, showAction);
        }
    }

    void _OnQiyuHelpRequest(params object[] args)
    {
        if ((int)args[0] == 0)
        {
            var resp = args[1] as DungeonAdventureInviteResp;
            var cfgID = resp.cfg_id;
            var cfgData = DungeonsManager.instance.GetAdventureById(cfgID);
            var bossID = cfgData.bossId;
            var explorestr = string.Empty;
            // The level suffix uses the first innerLevel when it is nonzero; otherwise it falls
            // back to lv[0]. For example, innerLevel [3] gives "·3转", and innerLevel [0] with lv
            // [50] gives "LV50".
            if (cfgData.innerLevel.Count > 0 && cfgData.innerLevel[0] != 0)
            {
                explorestr = "·" + cfgData.innerLevel[0] + "转";
            }
            else
            {
                explorestr = "LV" + cfgData.lv[0];
            }

            // The scene name comes from the boss monster's scene, not from the adventure config
            // itself.
            var sceneId = MonsterManager.instance.getMonsterByMonID(bossID).sceneId;
            var scenename = MapSceneManager.instance.GetSceneName(sceneId);


            var str = "[44fd6c]" + resp.player_name + "[-]邀您击杀[44fd6c]" + scenename + explorestr + "[-]";
            TipsManager.ShowTip(str);
            AddInstantMessage(CommandCode.DUNGEON_ADVENTURE_INVITE_RESP, args[1], str);

        }
    }

    void _OnGetApplyRequest(params object[] args)
    {
        if ((int)args[0] == 0)
        {
            if (!PlayerManager.instance.CheckOwnFunction(30))
                return;

            PlayerPetitionInfoResp para = args[1] as PlayerPetitionInfoResp;

            // GetInt returns 0 for a missing key, so by default applications are queued rather
            // than accepted automatically.
            if (PlayerPrefs.GetInt("SET_PARTY_AUTOACCEPTAPPLY") == 1)
            {
                //自动接受请求
                var toServer = new PlayerRespondPetitionReq();
                toServer.agree_or_reject = 1;
                toServer.player_id = para.player_id;
                Facade.Instance.SendNotification(PartyCommand.NAME, toServer, "PARTY_REPLY_APPLY_TEAM");
            }
            else
            {
                var str = para.player_name + "申请加入您的队伍";
                TipsManager.ShowTip(356, para.player_name);
                AddInstantMessage(CommandCode.PLAYER_PETITION_INFO_RESP, args[1], str);

            }
        }
    }

    void _OnGetInviteRequest(params object[] args)
    {
        if ((int)args[0] == 0)
        {
            if (!PlayerManager.instance.CheckOwnFunction(30))
                return;

            PlayerInvoteInfoResp resp = args[1] as PlayerInvoteInfoResp;

            if (PlayerPrefs.GetInt("SET_PARTY_AUTOACCEPTINVITE") == 1)
            {
                //自动接受邀请
                var toServer = new PlayerRespondInviteReq();
                toServer.agree_or_reject = 1;
                toServer.team_id = resp.team_id;
                Facade.Instance.SendNotification(PartyCommand.NAME, toServer, "PARTY_REPLY_INVITE");
            }
            else
            {
                Action showAction = () =>
                {
                    var str = resp.teamer_name + "邀请您组队";
                    TipsManager.ShowTip(356, resp.teamer_name);
                    AddInstantMessage(CommandCode.PLAYER_INVOTE_INFO_RESP, args[1], str);
                };
                // When the hint panel is already open, the invite goes straight into the message
                // list instead of opening another prompt.
                if (UIManager.instance.getPanel("UI/Prefab/Common/SimpleHintpanel") != null)
                {
                    showAction();
                    return;
                }
                GameObject go = UIManager.instance.ShowUIPanel("UI/Prefab/Common/SimpleHintpanel");
                if (go == null)
                    return;
                var p = go.GetComponent<SimpleHintPanel>();
                if (p == null)
                    return;
                p.SetInfo(resp.teamer_name + "邀请您组队", () =>
                {
                    var toServer = new PlayerRespondInviteReq();
                    toServer.agree_or_reject = 1;
                    toServer.team_id = resp.team_id;
                    Facade.Instance.SendNotification(PartyCommand.NAME, toServer, "PARTY_REPLY_INVITE");
                }, null, showAction);
            }
        }
    }
    //消息
    public void AddInstantMessage(int protocolCode, object body, string info)
    {
        // A message with the same text is removed before the new one is added. The entry then
        // moves to the end and carries the new body and protocol.
        int index = messageList.FindIndex(e => e.messageInfo == info);
        if (index >= 0)
        {
            messageList.RemoveAt(index);
        }
        InstantMessage msg = new InstantMessage();
        msg.InstantMessageProtocol = protocolCode;
        msg.InstantMessageBody = body;
        msg.messageInfo = info;
        messageList.Add(msg);
        // Friend recommendations skip the per-message event; _OnFriendRecommendReq dispatches once
        // per batch instead.
        if (protocolCode != CommandCode.FRIEND_RECOMMEND_RESP)
        {
            ReceiveMessage();
        }
    }

    /// <summary>
    /// 收到消息发出通知
    /// </summary>
    void ReceiveMessage()
    {
        // The event is raised on EventManager with InstantMessageManager.instance as the sender
        // and no arguments. Listeners are expected to read messageList themselves.
        EventManager.instance.DispatchEvent(InstantMessageManager.instance, "INSTANTMESSAGE_GET_INMESSAGE", new object[]{});
    }

    void GetMessage()
    {
        // This sends the same name as a PureMVC facade notification rather than as an EventManager
        // event.
        Facade.Instance.SendNotification("INSTANTMESSAGE_GET_INMESSAGE");
    }

    public InstantMessage GetMessageByCode(long code)
    {
        // Find returns the first message whose messagecode matches, or null if none does.
        var msg = messageList.Find(e => e.messagecode == code);
        return msg;
    }
}
