/*
 * Starts and stops the party module: _Start registers PartyProxy, PartyMediator and PartyCommand
 * with the facade, and _Dispose removes them by name. PartyNotes holds the string keys these
 * pieces share.
 */
using UnityEngine;
using PrireLin.Managers.Helper;
using PrireLin.Managers;

public class PartyModule : BaseModule {

    public PartyModule() : base(null) {

	}

	protected override void _Start ()
	{
		// PartyCommand finds the proxy by name when it executes, so the proxy must stay registered
		// while commands can arrive.
		facade.RegisterProxy(new PartyProxy());
		facade.RegisterMediator(new PartyMediator(_data));
		// PureMVC maps the notification name PartyCommand.NAME to this command type and runs a new
		// instance for each such notification.
		facade.RegisterCommand(PartyCommand.NAME, typeof(PartyCommand));
	}

	protected override void _Dispose ()
	{
		facade.RemoveProxy(PartyProxy.NAME);
		facade.RemoveMediator(PartyMediator.NAME);
		facade.RemoveCommand(PartyCommand.NAME);
	}
}

/// <summary>
/// Each value equals its constant's name. The same strings serve as notification names, as the
/// types PartyCommand switches on, and as PartyManager event names for EventManager, so a sender
/// and its listeners must use identical values.
/// </summary>
public class PartyNotes {

	public const string PARTY_SHOW_PANEL = "PARTY_SHOW_PANEL";
    public const string PARTY_SHOW_NEAR_PLAYER_PANEL = "PARTY_SHOW_NEAR_PLAYER_PANEL";
    public const string PARTY_UDPATE_PANLE = "PARTY_UDPATE_PANLE";


	public const string PARTY_CREATE_PARTY = "PARTY_CREATE_PARTY";
	public const string PARTY_INVITE_TARGET = "PARTY_INVITE_TARGET";
    public const string PARTY_GET_INVITE_REQ = "PARTY_GET_INVITE_REQ";
	public const string PARTY_REPLY_INVITE = "PARTY_REPLY_INVITE";
	public const string PARTY_APPLY_TEAM = "PARTY_APPLY_TEAM";
    public const string PARTY_GET_APPLY_REQ = "PARTY_GET_APPLY_REQ";
	public const string PARTY_REPLY_APPLY_TEAM = "PARTY_REPLY_APPLY_TEAM";
	public const string PARTY_QUIT_PARTY = "PARTY_QUIT_PARTY";
	public const string PARTY_KICK_MEMBER = "PARTY_KICK_MEMBER";
	public const string PARTY_ASSIGN_LEADER = "PARTY_ASSIGN_LEADER";
	public const string PARTY_RANDOM_JOIN = "PARTY_RANDOM_JOIN";
	public const string PARTY_SELECT_MEMBER = "PARTY_SELECT_MEMBER";
	public const string PARTY_SELECT_SELF = "PARTY_SELECT_SELF";
	public const string PARTY_REF_PANEL_INFO = "PARTY_REF_PANEL_INFO";
    public const string PARTY_INFO_UDPATE = "PARTY_INFO_UDPATE";
	
	public const string PARTY_CREATE_OR_ADD = "PARTY_CREATE_OR_ADD";
	public const string PARTY_MEMBER_HP_UDPATE = "PARTY_MEMBER_HP_UDPATE";
	public const string PARTY_CLEAR_PARTY_OUTLOOK = "PARTY_CLEAR_PARTY_OUTLOOK";

    public const string PARTY_MEMBER_INFO_UPDATE = "PARTY_MEMBER_INFO_UPDATE";
    public const string PARTY_NEAR_PLAYER_LIST = "PARTY_NEAR_PLAYER_LIST";
	public const string PARTY_NEAR_PLAYER_SENCE_POSITION = "PARTY_NEAR_PLAYER_SENCE_POSITION";
    public const string PARTY_NEAR_PLAYER_LIST_UPDATE = "PARTY_NEAR_PLAYER_LIST_UPDATE";
	public const string PARTY_NEAR_PLAYER_SENCE_POSITION_UPDATE = "PARTY_NEAR_PLAYER_SENCE_POSITION_UPDATE";

}
