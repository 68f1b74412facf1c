/*
 * Drives one row of the instant-message list, looking up the row's message from its
 * InstantMessageContainer by slot index each time. On every list-update event, refleshSlot fills
 * the label text by message protocol and, for most protocols, starts a once-per-second UpdateTime
 * repeat that OnDisable cancels. The accept button sends a reply notification through the facade.
 * OnClickAccept instead sends the protocol's own acceptance request, removes the message from the
 * manager list and rebuilds the container's list. mMessage holds the last message shown, so both
 * update paths skip an unchanged message.
 */
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Patterns;
using PrireLin.Managers;
using NetProtocol;
using Config;
public class InstantMessageSlot : MonoBehaviour {
    public UILabel messagetxt;
    /// <summary>
    /// Copied from the message's messagecode whenever a Show method fills the row.
    /// </summary>
    public long timecode;
    /// <summary>
    /// Index into messageContainer that picks this row's message.
    /// </summary>
    public int slot;
    public UIButton btnAccept;
    public InstantMessageContainer messageContainer;
    /// <summary>
    /// Last message this row displayed; UpdateSlotInfo and refleshSlot both compare it by reference
    /// with the container's current message.
    /// </summary>
    private InstantMessage mMessage;
    protected InstantMessage observedMessage {
        get {
            // Null when no container is assigned, so callers must null-check; a non-null result
            // also means messageContainer is set.
            return (messageContainer != null) ? messageContainer.GetMessage (slot) : null;
        }
    }
    protected InstantMessage Replace (InstantMessage message)
    {
        // Without a container, the passed message is returned as is.
        return (messageContainer != null) ? messageContainer.Replace (slot, message) : message;
    }

   
    void Start () {
        // Assigning onClick replaces any earlier click handler on the button.
        Pool.GetComponent<UIEventListener>(btnAccept).onClick = OnClickbtnAccept;
        // Registered once in Start and removed in OnDestroy, so the row keeps receiving list
        // updates while disabled.
        EventManager.instance.AddEventListener(EventManager.instance, "INSTANTMESSAGE_LIST_UPDATE", refleshSlot);
    }

    void OnClickbtnAccept(GameObject go)
    {
        // Protocol 32058 messages cannot be accepted while in scene type 1999; a tip is shown
        // instead. The check reads the container's current message, the same one the reply
        // carries.
        if(MapSceneManager.instance.getCurMapInfo().sceneType == ConfigGroup.SCENE_TYPE_ADVENTURE && observedMessage != null && observedMessage.InstantMessageProtocol == CommandCode.DUNGEON_ADVENTURE_INVITE_RESP)
        {
            TipsManager.ShowTip(4711);
            return;
        }
        // The name selects InstantMessageCommand and the type string selects its reply branch,
        // which re-dispatches the message through EventManager; the message is null when no
        // container is set.
        PureMVC.Patterns.Facade.Instance.SendNotification(InstantMessageCommand.NAME, observedMessage, "INSTNATMESSAGE_REPLY_MSG");
    }
    void OnDestroy()
    {
        EventManager.instance.RemoveEventListener(EventManager.instance, "INSTANTMESSAGE_LIST_UPDATE", refleshSlot);
    }
    //提供给外部的接口 运行更新槽位信息
    public void UpdateSlotInfo()
    {
        // Only a change of message reference updates the text; setting mMessage here also makes
        // refleshSlot skip the same message.
        InstantMessage curobserved = observedMessage;
        if(mMessage != curobserved)
        {
            mMessage = observedMessage;
            if(mMessage != null)
            {
                if(messagetxt)
                {
                    // Uses messageInfo, while refleshSlot builds its own text from the protocol
                    // body.
                    messagetxt.text = mMessage.messageInfo;
                }
                // Adventure invites get the "前往" label on the accept button.
                if (mMessage.InstantMessageProtocol == CommandCode.DUNGEON_ADVENTURE_INVITE_RESP)
                    btnAccept.SetButtonLabel("前往", true);
            }
        }
    }

    void OnDisable()
    {
        // Stops every Invoke on this component, including the UpdateTime repeats started by the
        // Show methods.
        CancelInvoke();
    }

    void OnEnable()
    {

    }

    void refleshSlot(params object[] args)
    {

        InstantMessage curMessate = observedMessage;
        // mMessage is updated here, so later list updates for the same message do not run the
        // switch again or add another UpdateTime repeat.
        if (curMessate != null && mMessage != curMessate)
        {
            mMessage = curMessate;
            // A protocol without a case leaves the text unchanged, though mMessage is still
            // updated.
            switch (curMessate.InstantMessageProtocol )
            {
                case CommandCode.PLAYER_INVOTE_INFO_RESP: //邀请入队
                    ShowInviteInfo(curMessate);
                    break;

                case CommandCode.PLAYER_PETITION_INFO_RESP://申请入队
                    ShowApplyInfo(curMessate);
                    break;
                
                case CommandCode.TRANSACTION_REQUEST_INFO_RESP:
                    ShowTransactionInfo(curMessate);
                    break;
                
                case CommandCode.FRIEND_ADD_FRIEND_NOTICE_RESP://好友添加
                    // Both friend protocols share one text helper; only the body type that holds
                    // the name differs.
                    ShowFriendInfo(curMessate, (curMessate.InstantMessageBody as NetProtocol.FriendAddFriendNoticeResp).name);
                    break;
                
                case CommandCode.FRIEND_RECOMMEND_RESP:
                    ShowFriendInfo(curMessate, (curMessate.InstantMessageBody as NetProtocol.FriendInfo).name);
                    break;
                
                case CommandCode.RELATIONSHIP_BEINVOTE_LIST_RESP://关系提醒
                    ShowRelationShipManage(curMessate);
                    break;
                
                case CommandCode.PETITION_PLAYER_RESP://公会
                    ShowGuildInfo(curMessate);
                    break;
            }
        }
    }

    void ShowRelationShipManage(InstantMessage message)
    {
        // The body must be a GuildIdName; otherwise the as-cast gives null and reading guildname
        // throws. The other Show methods have the same precondition for their own body types.
        NetProtocol.GuildIdName tempmessage = message.InstantMessageBody as NetProtocol.GuildIdName;
        messagetxt.text = tempmessage.guildname + "邀请成为盟友";
        timecode = message.messagecode;
        // Runs UpdateTime at once and then every second until CancelInvoke in OnDisable.
        InvokeRepeating("UpdateTime", 0f, 1f);
    }

    void ShowTransactionInfo(InstantMessage message)
    {
        NetProtocol.TransactionRequestInfoResp tempmessage = message.InstantMessageBody as NetProtocol.TransactionRequestInfoResp;
        messagetxt.text = tempmessage.invoter_name + "邀请交易";
        timecode = message.messagecode;
        InvokeRepeating("UpdateTime", 0f, 1f);
    }


    void ShowFriendInfo(InstantMessage message, string name)
    {
        messagetxt.text = name + "邀请加好友";
        timecode = message.messagecode;
        InvokeRepeating("UpdateTime", 0f, 1f);
    }

    void ShowInviteInfo(InstantMessage message)
    {
        NetProtocol.PlayerInvoteInfoResp tempmessage = message.InstantMessageBody as NetProtocol.PlayerInvoteInfoResp;
        messagetxt.text = tempmessage.teamer_name + "邀请你加入队伍";
        // Unlike most of the other Show methods, this one starts no UpdateTime repeat.
        timecode = message.messagecode;
    }

    void ShowApplyInfo(InstantMessage message)
    {
        NetProtocol.PlayerPetitionInfoResp tempmessage = message.InstantMessageBody as NetProtocol.PlayerPetitionInfoResp;
        messagetxt.text = tempmessage.player_name + "申请加入队伍";
        timecode = message.messagecode;
        InvokeRepeating("UpdateTime", 0f, 1f);
    }

    void ShowGuildInfo(InstantMessage message)
    {
        NetProtocol.PetitionPlayerResp tempmessage = message.InstantMessageBody as NetProtocol.PetitionPlayerResp;
        messagetxt.text = tempmessage.nick_name + "邀请您加入公会【" + tempmessage.guild_name + "】";
        timecode = message.messagecode;
    }

    /// <summary>
    /// Runs when the container holds a message for this slot; 41006 and
    /// 16013 have no accept branch.
    /// </summary>
    public void OnClickAccept()
    {
            // Only messages with a case below are acted on; any other protocol is ignored.
            InstantMessage curMsg = observedMessage;
            if (curMsg != null)
            {
                switch (curMsg.InstantMessageProtocol)
                {
                    case CommandCode.PLAYER_INVOTE_INFO_RESP:
                        AcceptInvite(curMsg);
                        break;

                    case CommandCode.PLAYER_PETITION_INFO_RESP:
                        AcceptApply(curMsg);
                        break;
                    case CommandCode.FRIEND_ADD_FRIEND_NOTICE_RESP:
                        AcceptFriend(curMsg);
                        break;
                    
                    case CommandCode.RELATIONSHIP_BEINVOTE_LIST_RESP://关系
                        AccpetRelation(curMsg);
                        break;
                    
                    case CommandCode.PETITION_PLAYER_RESP:
                        AccpetGuild(curMsg);
                        break;
                }
            }
    }

    void AccpetRelation(InstantMessage message)
    {
        NetProtocol.GuildIdName tempmessage = message.InstantMessageBody as NetProtocol.GuildIdName;
        // Sends the guild id to GuildCommand with the GUILD_GET_INFO_BANGPAI type.
        PureMVC.Patterns.Facade.Instance.SendNotification(GuildCommand.NAME, tempmessage.guildid, "GUILD_GET_INFO_BANGPAI");
        // Removing from the manager list directly sends no refresh note, so the container is
        // cleared and refreshed here. messageContainer is set whenever this runs, because
        // OnClickAccept needs a non-null observedMessage.
        InstantMessageManager.instance.messageList.Remove(message);
        messageContainer.ClearMsgList();
        messageContainer.RefreshMsgList();
    }
    void AcceptFriend(InstantMessage message)
    {
        NetProtocol.FriendAddFriendNoticeResp tempmessage = message.InstantMessageBody as NetProtocol.FriendAddFriendNoticeResp;
        NetProtocol.FriendAddReq body = new NetProtocol.FriendAddReq();
        body.ids = new long[1];
        // The request takes an array of ids; here it holds only the sender's id.
        body.ids[0] = tempmessage.id;
        PureMVC.Patterns.Facade.Instance.SendNotification(Social_NewCommand.NAME, body, "_SOCIAL_ADD_FRIEND");
        InstantMessageManager.instance.messageList.Remove(message);
        messageContainer.ClearMsgList();
        messageContainer.RefreshMsgList();
    }

    void AcceptInvite(InstantMessage message)
    {
        NetProtocol.PlayerInvoteInfoResp tempmessage = message.InstantMessageBody as NetProtocol.PlayerInvoteInfoResp;
        NetProtocol.PlayerRespondInviteReq body = new NetProtocol.PlayerRespondInviteReq();
        body.agree_or_reject = 1;
        // Replies by the team id taken from the invite body; PartyCommand handles it under the
        // PARTY_REPLY_INVITE type.
        body.team_id = tempmessage.team_id;
        PureMVC.Patterns.Facade.Instance.SendNotification(PartyCommand.NAME, body, "PARTY_REPLY_INVITE");
        InstantMessageManager.instance.messageList.Remove(message);
        messageContainer.ClearMsgList();
        messageContainer.RefreshMsgList();
    }

    void AcceptApply(InstantMessage message)
    {
        NetProtocol.PlayerPetitionInfoResp tempmessage = message.InstantMessageBody as NetProtocol.PlayerPetitionInfoResp;
        NetProtocol.PlayerRespondPetitionReq body = new NetProtocol.PlayerRespondPetitionReq();
        body.agree_or_reject = 1;
        // The reply names the applying player by id from the petition body.
        body.player_id = tempmessage.player_id;
        PureMVC.Patterns.Facade.Instance.SendNotification(PartyCommand.NAME, body, "PARTY_REPLY_APPLY_TEAM");
        InstantMessageManager.instance.messageList.Remove(message);
        messageContainer.ClearMsgList();
        messageContainer.RefreshMsgList();
    }

    void AccpetGuild(InstantMessage message)
    {
        NetProtocol.PetitionPlayerResp tempmessage = message.InstantMessageBody as NetProtocol.PetitionPlayerResp;
        NetProtocol.ResponsePetitionReq body = new NetProtocol.ResponsePetitionReq();
        body.type = 1;
        PureMVC.Patterns.Facade.Instance.SendNotification(GuildCommand.NAME, body, "GUILD_PETITION_COMP");
        InstantMessageManager.instance.messageList.Remove(message);
        messageContainer.ClearMsgList();
        messageContainer.RefreshMsgList();
    }
}
