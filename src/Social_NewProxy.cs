/*
 * PureMVC proxy that turns social actions into server messages. Each method sends one request
 * through ProtocolManager with its own protocol id. DelFriend, LookForFriend and blessing build
 * the request from a single value, while the other methods forward a request built by the caller.
 * Nothing here waits for or handles a reply, and OnRegister does nothing.
 */
using PrireLin.Managers;
using NetProtocol;
using PureMVC.Patterns;

public class Social_NewProxy : Proxy
{
	public Social_NewProxy() : base(Social_NewProxy.NAME)
	{
	}

	/// <summary>
	/// Static and assignable; the constructor passes its value at construction time to Proxy as the
	/// registration name.
	/// </summary>
	public static string NAME = "Social_NewProxy";

	public override void OnRegister()
	{
	}

	public void DelFriend(long id)
	{
		FriendDelReq friendDelReq = new FriendDelReq();
		friendDelReq.id = id;
		// The id is sent as given; no check against the friend list happens here.
		ProtocolManager.instance.SendMessage(ProtocolManager.ProtocoIDs.FRIEND_DEL, friendDelReq);
	}

	public void LookForFriend(string name)
	{
		FriendFindReq friendFindReq = new FriendFindReq();
		friendFindReq.name = name;
		ProtocolManager.instance.SendMessage(ProtocolManager.ProtocoIDs.FRIEND_FIND, friendFindReq);
	}

	public void addFriend(FriendAddReq req)
	{
		ProtocolManager.instance.SendMessage(ProtocolManager.ProtocoIDs.FRIEND_ADD, req);
	}

	public void LookEnemy(FriendUseTrackingReq req)
	{
		ProtocolManager.instance.SendMessage(ProtocolManager.ProtocoIDs.FRIEND_ENEMYLOOK, req);
	}

	public void getReccomendFriend(FriendRecommendReq req)
	{
		ProtocolManager.instance.SendMessage(ProtocolManager.ProtocoIDs.RECOMMEND, req);
	}

	public void getFriendList(FriendSelectReq req)
	{
		ProtocolManager.instance.SendMessage(ProtocolManager.ProtocoIDs.FRIEND_LIST, req);
	}

	public void blessing(long playerId)
	{
		BlessingReq blessingReq = new BlessingReq();
		blessingReq.friend_player_id = playerId;
		ProtocolManager.instance.SendMessage(ProtocolManager.ProtocoIDs.BLESSING, blessingReq);
	}

	public void getRewardList(InviteRewardReq req)
	{
		ProtocolManager.instance.SendMessage(ProtocolManager.ProtocoIDs.INVITE_AWARD, req);
	}

	public void takeInviteItem(GetInviteRewardReq req)
	{
		// Taking an invite reward goes out under the TAKE_RETURN_ITEM protocol id.
		ProtocolManager.instance.SendMessage(ProtocolManager.ProtocoIDs.TAKE_RETURN_ITEM, req);
	}

	public void getInviteCode(InviteInfoReq req)
	{
		ProtocolManager.instance.SendMessage(ProtocolManager.ProtocoIDs.INVITE_CODE, req);
	}

	public void submitInviteCode(InviteSubmitReq req)
	{
		ProtocolManager.instance.SendMessage(ProtocolManager.ProtocoIDs.SUBMIT_INVITE_CODE, req);
	}

	public void getInviteFriendList(InviteListReq req)
	{
		ProtocolManager.instance.SendMessage(ProtocolManager.ProtocoIDs.FRIEND_INVITE_LIST, req);
	}
}
