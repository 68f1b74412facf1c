/*
 * Routes party actions to PartyProxy. Senders post a notification named PartyCommand.NAME, with
 * the action in its type and the request in its body. Execute calls the matching proxy method,
 * which sends the request to the server.
 */
using PrireLin.Managers;
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;


public class PartyCommand : SimpleCommand {

    public static string NAME = "PartyCommand";
	

	public override void Execute(INotification notification) {
		// The proxy is fetched on every execution, and PartyModule registers it. Without it, proxy
		// is null and any matched case throws.
		var proxy = Facade.RetrieveProxy(PartyProxy.NAME) as PartyProxy;
        // Dispatch is on Type, not Name, because every party command shares one notification name;
        // an unknown type does nothing.
        switch (notification.Type) {
            case PartyNotes.PARTY_CREATE_PARTY:
                proxy.CreateParty();
                break;
            case PartyNotes.PARTY_INVITE_TARGET:
                proxy.InviteTarget(notification.Body);
                break;
            case PartyNotes.PARTY_REPLY_INVITE:
                proxy.ReplyInvite(notification.Body);
                break;
            case PartyNotes.PARTY_REPLY_APPLY_TEAM:
                proxy.ReplyApply(notification.Body);
                break;
            case PartyNotes.PARTY_APPLY_TEAM:
                proxy.ApplyTeam(notification.Body);
                break;
            case PartyNotes.PARTY_QUIT_PARTY:
                proxy.QuitParty();
                break;
            case PartyNotes.PARTY_KICK_MEMBER:
                proxy.KickMember(notification.Body);
                break;
            case PartyNotes.PARTY_ASSIGN_LEADER:
                proxy.AssignLeader(notification.Body);
                break;
            case PartyNotes.PARTY_RANDOM_JOIN:
                proxy.RandomJoin();
                break;
            case PartyNotes.PARTY_NEAR_PLAYER_LIST:
                // Body must be a boxed int page number, or the cast throws.
                proxy.GetNearPlayerList((int)notification.Body);
                break;
			case PartyNotes.PARTY_NEAR_PLAYER_SENCE_POSITION:
				proxy.GetNearPlayeScenePosition(notification.Body);
				break;
        }
    }
	
}
