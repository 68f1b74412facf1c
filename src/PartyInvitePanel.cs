/*
 * Panel listing players to invite, under three tabs: friends, guild members and nearby players.
 * Each tab builds a list of InviteData and hands it to UpdateItems, which refills pooled
 * InvitePlayerInfoBT rows and creates more from the template as needed. The nearby tab asks the
 * server for the list, and its rows refresh when PartyManager raises UPDATE_INVITE_PLAYER_INFO,
 * which is listened to only while the panel is enabled. The active tab's button is disabled and
 * the other two are enabled.
 */
using UnityEngine;
using System.Collections.Generic;
using PrireLin.Managers;
using NetProtocol;

public class PartyInvitePanel : Panel {

	public UIGrid BtGrid;
	public UIScrollView BtScrollView;
	public UIButton CloseButton;
	public UIButton FriendButton;
	public UIButton GuildButton;
	public UIButton NearbyButton;
	public GameObject NearPlayerBTTemplet;

	/// <summary>
	/// Rows are kept and reused across tab switches; unused ones are hidden with Reset rather than
	/// destroyed.
	/// </summary>
	private List<InvitePlayerInfoBT> _infoBts = new List<InvitePlayerInfoBT>();
	/// <summary>
	/// Only the nearby tab sets this, so a late nearby-list event does not overwrite the friend or
	/// guild list.
	/// </summary>
	private bool _isShowNearby;

	protected override void _Start ()
	{
		UIEventListener.Get(FriendButton.gameObject).onClick = OnClickFriend;
		UIEventListener.Get(GuildButton.gameObject).onClick = OnClickGuild;
		UIEventListener.Get(NearbyButton.gameObject).onClick = OnClickNearby;
		UIEventListener.Get(CloseButton.gameObject).onClick = OnClickClose;
		OnClickFriend(FriendButton.gameObject);
	}

	private void OnClickClose(GameObject go)
	{
		ManagerTemplate<UIManager>.instance.CloseUIPanel(this);
	}

	private void OnClickFriend(GameObject go)
	{
		var friends = ManagerTemplate<SocialManager>.instance.GetFriendInfoList(Social_NewPanel.MenuType.Friend);
        var datas = new List<InviteData>();
        for (int i = 0; i < friends.Count; i++)
        {
            // Only friends with a non-zero status are listed.
            if (friends[i].status != 0)
            {
                datas.Add(new InviteData
                {
                    Id = friends[i].id,
                    Level = friends[i].lv,
                    Name = friends[i].name,
                    Pro = friends[i].career
                }); 
            }
        }
        _isShowNearby = false;
        UpdateItems(datas);
        GuildButton.isEnabled = true;
        NearbyButton.isEnabled = true;
        FriendButton.isEnabled = false;
	}

	private void OnClickGuild(GameObject go)
	{
		var member = ManagerTemplate<GuildManager>.instance.MemberInfoList;
		var datas = new List<InviteData>();
		for (int i = 0; i < member.Count; i++)
		{
            // Lists members other than the player who are not yet in the party. When the player
            // has no party, every member fails this test, so the guild tab comes out empty.
            if (member[i].status != 0 && member[i].id != PlayerManager.me.id && ManagerTemplate<PartyManager>.instance.IsInParty() && ManagerTemplate<PartyManager>.instance.GetListMember().FindIndex(e => e.id == member[i].id) == -1)
			{
                datas.Add(new InviteData
                {
                    Id = member[i].id,
                    Level = (short)member[i].level,
                    Name = member[i].name,
                    Pro = member[i].career
                }); 
			}
		}
        _isShowNearby = false;
        UpdateItems(datas);
        GuildButton.isEnabled = false;
        NearbyButton.isEnabled = true;
        FriendButton.isEnabled = true;
	}

	private void OnClickNearby(GameObject go)
	{
		ProtocolManager.instance.SendMessage((int)Protocol.MSG_TYPE.NEARBY_PLAYER_REQ, new NearbyPlayerReq());
        _isShowNearby = true;
        // Shows whatever nearby list PartyManager already holds until the reply's update event
        // refreshes it.
        UpdateNearbyInfoItem(null);
        GuildButton.isEnabled = true;
        NearbyButton.isEnabled = false;
        FriendButton.isEnabled = true;
	}

	private void UpdateNearbyInfoItem(params object[] args)
	{
        if (!_isShowNearby)
        {
            return;
        }
        var Nearplayers = ManagerTemplate<PartyManager>.instance.GetNearbyPlayers();
		// A null or empty list hides every row.
		if (Nearplayers == null || Nearplayers.Count < 1)
		{
			ClearInfoItem();
			return;
		}
        var datas = new List<InviteData>();
		for (int i = 0; i < Nearplayers.Count; i++)
		{
			var info = new InviteData
			{
				Id = Nearplayers[i].id,
				Name = Nearplayers[i].name,
				Level = Nearplayers[i].lv,
				Pro = Nearplayers[i].career
			};
            datas.Add(info);
		}
        UpdateItems(datas);
	}

    private void UpdateItems(List<InviteData> inviteDatas)
    {
        var noInfo = false;
        int lastIndex = -1;
        // Rows already present are refilled in order, and entries beyond the row count get new
        // rows.
        for (int i = 0; i < inviteDatas.Count; i++)
        {
            if (_infoBts.Count <= i)
            {
                CreateAndSetInfoItem(inviteDatas[i]);
                noInfo = true;
            }
            else
            {
                _infoBts[i].SetInfo(this, inviteDatas[i], ManagerTemplate<PartyManager>.instance.GetInviteCdById(inviteDatas[i].Id));
                lastIndex = i;
            }
        }
        // New rows mean every existing row was used, so none are left to hide.
        if (noInfo)
        {
            BtGrid.Reposition();
            BtScrollView.ResetPosition();
            return;
        }
        // For example, with 5 rows and 3 entries, rows 0 to 2 are filled, lastIndex is 2, and rows
        // 3 and 4 are hidden. With no entries, every row is hidden.
        for (int ii = lastIndex + 1; ii < _infoBts.Count; ii++)
        {
            _infoBts[ii].Reset();
        }
        BtGrid.Reposition();
        BtScrollView.ResetPosition();
    }

	private void ClearInfoItem()
	{
		for (int i = 0; i < _infoBts.Count; i++)
		{
			_infoBts[i].Reset();
		}
	}
	
	private void CreateAndSetInfoItem(InviteData info)
	{
		var playerItem = NGUITools.AddChild(BtGrid.gameObject, NearPlayerBTTemplet);
		var infoBt = playerItem.GetComponent<InvitePlayerInfoBT>();
		playerItem.SetActive(true);
		// The cooldown comes from PartyManager, so a player invited recently shows the remaining
		// countdown.
		infoBt.SetInfo(this, info, ManagerTemplate<PartyManager>.instance.GetInviteCdById(info.Id));
		_infoBts.Add(infoBt);
	}

	protected override void _OnEnable()
	{
		// Paired with the removal in _OnDisable, so a hidden panel receives no updates.
		EventManager.instance.AddEventListener(ManagerTemplate<PartyManager>.instance, "UPDATE_INVITE_PLAYER_INFO", UpdateNearbyInfoItem);
	}

	protected override void _OnDisable()
	{
		EventManager.instance.RemoveEventListener(ManagerTemplate<PartyManager>.instance, "UPDATE_INVITE_PLAYER_INFO", UpdateNearbyInfoItem);
	}
}
