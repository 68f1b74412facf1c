/*
 * Turns party actions into server requests, each sent through ProtocolManager with its own message
 * type and with the caller's body passed on unchanged. Creating, inviting and applying first check
 * that the player has the group function unlocked; otherwise they show the function's configured
 * open hint, if one exists. The proxy also relays PartyManager's PARTY_INFO_UDPATE event as a
 * facade notification of the same name, which PartyMediator turns into a panel refresh.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using PrireLin.Managers;
using NetProtocol;
using Config;

public class PartyProxy : Proxy {
	
    public static string NAME = "PartyProxy";

	public PartyProxy() : base(NAME) {

	}

    public override void OnRegister() {
        // Added when the facade registers the proxy, and removed in OnRemove with the same source,
        // name and handler.
        EventManager.instance.AddEventListener(ManagerTemplate<PartyManager>.instance, PartyNotes.PARTY_INFO_UDPATE, this._OnPartyInfoUpdate);
    }

    public override void OnRemove() {
        EventManager.instance.RemoveEventListener(ManagerTemplate<PartyManager>.instance, PartyNotes.PARTY_INFO_UDPATE, this._OnPartyInfoUpdate);
    }

    private void _OnPartyInfoUpdate(params object[] args) {
        SendNotification(PartyNotes.PARTY_INFO_UDPATE);
    }

    public void CreateParty() {
        if(ManagerTemplate<PlayerManager>.instance.CheckOwnFunction(JZFunctionType.Group)) {
            ProtocolManager.instance.SendMessage((int)Protocol.MSG_TYPE.CREATE_TEAM_REQ, null);
        } else {
            FuncCfg cfg = ManagerTemplate<UIManager>.instance.GetFuncCfgWithOpenIndex(JZFunctionType.Group);
            if (cfg != null) {
                TipsManager.ShowTip(cfg.openHint);
            }
        }
    }
	public void InviteTarget(object body) {
        if(ManagerTemplate<PlayerManager>.instance.CheckOwnFunction(JZFunctionType.Group)) {
            // Without a party, a create request goes out first and the invite follows at once,
            // without waiting for the reply.
            if (!ManagerTemplate<PartyManager>.instance.IsInParty()) {
                CreateParty();
            }
            ProtocolManager.instance.SendMessage((int)Protocol.MSG_TYPE.INVITE_PLAYER_REQ, body);
        } else {
            FuncCfg cfg = ManagerTemplate<UIManager>.instance.GetFuncCfgWithOpenIndex(JZFunctionType.Group);
            if (cfg != null) {
                TipsManager.ShowTip(cfg.openHint);
            }
        }
    }

    public void ReplyInvite(object body) {
        // Unlike create, invite and apply, the reply, quit, kick, leader transfer and random join
        // requests are sent without the group function check.
        ProtocolManager.instance.SendMessage((int)Protocol.MSG_TYPE.RSP_INVITE_REQ, body);
    }

    public void ApplyTeam(object body) {
        if(ManagerTemplate<PlayerManager>.instance.CheckOwnFunction(JZFunctionType.Group)) {
            ProtocolManager.instance.SendMessage((int)Protocol.MSG_TYPE.PETITION_REQ, body);
        } else {
            FuncCfg cfg = ManagerTemplate<UIManager>.instance.GetFuncCfgWithOpenIndex(JZFunctionType.Group);
            if (cfg != null) {
                TipsManager.ShowTip(cfg.openHint);
            }
        }
    }

    public void ReplyApply(object body) {
        ProtocolManager.instance.SendMessage((int)Protocol.MSG_TYPE.RSP_PETITION_REQ, body);
    }

	public void QuitParty() {
        ProtocolManager.instance.SendMessage((int)Protocol.MSG_TYPE.QUIT_TEAM_REQ, null);
    }

	public void KickMember(object body) {
        ProtocolManager.instance.SendMessage((int)Protocol.MSG_TYPE.KICK_TEAM_REQ, body);
    }

    public void AssignLeader(object body) {
        ProtocolManager.instance.SendMessage((int)Protocol.MSG_TYPE.TRANS_TEAM_LEADER_REQ, body);
    }

    public void RandomJoin() {
        ProtocolManager.instance.SendMessage((int)Protocol.MSG_TYPE.RANDOM_JOIN_REQ, null);
    }

    public void GetNearPlayerList(int page) {
        var rq = new NearbyPlayerTeamInfoReq();
        // The page is narrowed to a byte, so values above 255 wrap: page 256 is sent as 0.
        rq.page = (byte)page;
        ProtocolManager.instance.SendMessage((int)Protocol.MSG_TYPE.NEARBY_TEAM_INFO_REQ, rq);
    }

    public void GetNearPlayeScenePosition(object body) {
        // The body is passed through as given; PartyCommand forwards the notification body here.
        ProtocolManager.instance.SendMessage((int)Protocol.MSG_TYPE.GET_PLAYER_SCENE_POSITION_REQ, body);
    }
	
}
