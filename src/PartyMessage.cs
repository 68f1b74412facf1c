/*
 * Behaviour on a party message entry that answers an invite or a team application. Accept and
 * decline build a response with agree_or_reject set to 1 or 0 and post it as a notification named
 * PartyCommand.NAME, whose type picks the reply action. The entry is then destroyed, and
 * PartyCommand hands the response to PartyProxy to send.
 */
using PrireLin.Managers;
using NetProtocol;
using PureMVC.Patterns;
using UnityEngine;

public class PartyMessage : MonoBehaviour {
	
	public MessageType type;

	/// <summary>
	/// Whoever creates the entry must set these ids: msg_team_id for invites, msg_player_id for
	/// applications.
	/// </summary>
	public long msg_team_id;
    public long msg_player_id;

	public enum MessageType {
		None,
		Invite,
		Apply,
		Assign,
		Kick
	}

    public void OnClickAccept() {
        // Only Invite and Apply are answered; for other types a click sends nothing and the entry
        // stays.
        switch (type) {
            case MessageType.Invite:
                InviteAccept();
                break;
            case MessageType.Apply:
                ApplyAccept();
                break;
        }
		
	}
    private void InviteAccept() {
        var rq = new PlayerRespondInviteReq();
        rq.agree_or_reject = 1;
        rq.team_id = msg_team_id;

        Facade.Instance.SendNotification(PartyCommand.NAME, rq, PartyNotes.PARTY_REPLY_INVITE);
        Destroy(gameObject);
    }

    private void ApplyAccept() {
        var rq = new PlayerRespondPetitionReq();
        rq.agree_or_reject = 1;
        rq.player_id = msg_player_id;

        Facade.Instance.SendNotification(PartyCommand.NAME, rq, PartyNotes.PARTY_REPLY_APPLY_TEAM);
        Destroy(gameObject);
    }

    public void OnClickDecline() {
        switch (type) {
            case MessageType.Invite:
                InviteDecline();
                break;
            case MessageType.Apply:
                ApplyDecline();
                break;
        }
    }

    private void InviteDecline() {
        var rq = new PlayerRespondInviteReq();
        rq.agree_or_reject = 0;
        rq.team_id = msg_team_id;

        Facade.Instance.SendNotification(PartyCommand.NAME, rq, PartyNotes.PARTY_REPLY_INVITE);
        Destroy(gameObject);
    }

    private void ApplyDecline() {
        var rq = new PlayerRespondPetitionReq();
        rq.agree_or_reject = 0;
        rq.player_id = msg_player_id;

        Facade.Instance.SendNotification(PartyCommand.NAME, rq, PartyNotes.PARTY_REPLY_APPLY_TEAM);
        Destroy(gameObject);
    }
	
}
