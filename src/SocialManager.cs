/*
 * Keeps the client's social state (friend, enemy, recommended and black lists, incoming blessing
 * requests, wish list, tracking counts and invite data) in step with server messages. OnInit reads
 * the blessing and invite config tables, then registers one protocol handler per response code
 * plus a GET_HERO_INFO event listener; OnDispose removes the same pairs. Each handler takes its
 * payload from args[1], merges it into a list or stores it in a public field, then refreshes the
 * social panel, a red-point node or dispatches an event. Public request methods leave the cached
 * lists untouched; their effect arrives later through the handlers.
 */
using System;
using System.Collections.Generic;
using Config;
using PrireLin.Managers;
using NetProtocol;
using PureMVC.Patterns;
using UnityEngine;

/// <summary>
/// Reached through the static instance inherited from ManagerTemplate, as getBlessingData and the
/// event dispatches below do.
/// </summary>
public class SocialManager : ManagerTemplate<SocialManager>
{
    private List<FriendInfo> FriendList = new List<FriendInfo>();  //我的好友
    private List<FriendInfo> RecommendFriendList = new List<FriendInfo>(); //推荐好友
    private List<FriendInfo> EnemyList = new List<FriendInfo>();  //我的仇敌
    private List<FriendInfo> BlackList = new List<FriendInfo>();  //黑名单
    //好友数据




    public FriendTrackingTimeResp nFriendTrackingTime = null; //初始化 30天内最大追踪次数和剩余次数

    public FriendUseTrackingResp nFriendTrackingDec = null;  //点击追踪按钮  只有结果会返回 参数写在请求体里

    /// <summary>
    /// Assigned in OnInit and searched by getBlessingData.
    /// </summary>
    public BlessingConfigTbl nBlessingConfigTbl;

    private List<FriendInviteData> friendInviteDataList = new List<FriendInviteData>();

    public FriendInviteConfigTbl friendInviteConfigTbl;
    

    public WishingListResp nWishListResp = null; //心愿列表

    public InviteRewardResp inviteRewardResp = null; //邀请奖励

    public InviteInfoResp inviteCodeResp = null; //邀请码

    public InviteListResp inviteFriendListResp = null; //邀请码朋友列表
    
    public BlackListResp playerBlackList = null; //玩家黑名单

    /// <summary>
    /// Linear scan of the blessing table by id; returns the first row whose id matches, or null
    /// when none does.
    /// </summary>
    public Config.BlessingData getBlessingData(int id)
    {
        var list = instance.nBlessingConfigTbl.data;
        for (var i = 0; i < list.Count; i++)
        {

            if (list[i].id == id)
                return list[i];
        }
        return null;
    }

    public FriendInviteConfigTbl getFriendInviteConfigTbl
    {
        get { return friendInviteConfigTbl; }
    }

    /// <summary>
    /// Grows by one per SEEKING_BLESSINGS_RESP, duplicates included, and is emptied only by
    /// BlessingAllFriends; its Count is what the main menu button shows.
    /// </summary>
    private List<SeekingBlessingsResp> receivedBlessingList = new List<SeekingBlessingsResp>();

    private bool isFirstReceiveInvite = true;

    static Action<SeekingBlessingsResp> bgl;

    /// <summary>
    /// Config tables are read before subscribing. Every AddProtocolListent here has a matching
    /// RemoveProtocolListent in OnDispose, so a new response code must be added to both or its
    /// handler stays registered after dispose.
    /// </summary>
    protected override void OnInit()
    {

        nBlessingConfigTbl = ConfigDataManage.getInstance().BlessingConfigTbl;

        friendInviteConfigTbl = ConfigDataManage.getInstance().FriendInviteConfigTbl;

        ProtocolManager.instance.AddProtocolListent(CommandCode.SEEKING_BLESSINGS_RESP, ReceivedBlessingResp); //1 我的好友  接收祝福

        ProtocolManager.instance.AddProtocolListent(CommandCode.FRIEND_USE_TRACKING_RESP, ReceivedUseTranckingResp); //点击追踪
        ProtocolManager.instance.AddProtocolListent(CommandCode.FRIEND_TRACKING_TIME_RESP, ReceivedTrackingTimeResp); //初始化 最大追踪次数 和剩余
        ProtocolManager.instance.AddProtocolListent(CommandCode.WISHING_LIST_RESP, ReceivedWishingList); //我的祈愿
		ProtocolManager.instance.AddProtocolListent(CommandCode.INVITE_REWARD_RESP, ReceivedInviteRewardResp); //邀请奖励
        ProtocolManager.instance.AddProtocolListent(CommandCode.INVITE_INFO_RESP, ReceivedInviteCodeResp); //邀请码
		ProtocolManager.instance.AddProtocolListent(CommandCode.INVITE_LIST_RESP, ReceivedInviteFriendListResp);  //邀请朋友列表
        EventManager.instance.AddEventListener(EventManager.instance, "GET_HERO_INFO", SentSocialInfo);
        ProtocolManager.instance.AddProtocolListent(CommandCode.FRIEND_SELECT_RESP, ReceivedSelectResp);

        ProtocolManager.instance.AddProtocolListent(CommandCode.FRIEND_FIND_RESP, ReceivedFindResp);
        ProtocolManager.instance.AddProtocolListent(CommandCode.FRIEND_ADD_RESP, ReceivedAddFriendResp);

        ProtocolManager.instance.AddProtocolListent(CommandCode.BLACK_LIST_RESP, PlayerBlackListResp);
        ProtocolManager.instance.AddProtocolListent(CommandCode.FRIEND_DEL_RESP, ReceivedDelResp);
        ProtocolManager.instance.AddProtocolListent(CommandCode.FRIEND_ADD_FOE_RESP, ReceivedAddFoeResp);
        ProtocolManager.instance.AddProtocolListent(CommandCode.FRIEND_LIST_UPDATE_RESP, ReceivedUpdateResp);
        ProtocolManager.instance.AddProtocolListent(CommandCode.FRIEND_LOGIN_NOTICE_RESP, ReceivedLoginNoticeResp);
        ProtocolManager.instance.AddProtocolListent(CommandCode.FRIEND_LOGOUT_NOTICE_RESP, ReceivedLogOutNoticeResp);

    }

    protected override void OnDispose()
    {
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.SEEKING_BLESSINGS_RESP, ReceivedBlessingResp); //1 我的好友  接收祝福
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.FRIEND_USE_TRACKING_RESP, ReceivedUseTranckingResp); //点击追踪
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.FRIEND_TRACKING_TIME_RESP, ReceivedTrackingTimeResp); //初始化 最大追踪次数 和剩余
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.WISHING_LIST_RESP, ReceivedWishingList); //我的祈愿
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.INVITE_REWARD_RESP, ReceivedInviteRewardResp); //邀请奖励
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.INVITE_INFO_RESP, ReceivedInviteCodeResp); //邀请码
		ProtocolManager.instance.RemoveProtocolListent(CommandCode.INVITE_LIST_RESP, ReceivedInviteFriendListResp);  //邀请朋友列表
        EventManager.instance.RemoveEventListener(EventManager.instance, "GET_HERO_INFO", SentSocialInfo);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.FRIEND_SELECT_RESP, ReceivedSelectResp);

        ProtocolManager.instance.RemoveProtocolListent(CommandCode.FRIEND_FIND_RESP, ReceivedFindResp);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.FRIEND_ADD_RESP, ReceivedAddFriendResp);

        ProtocolManager.instance.RemoveProtocolListent(CommandCode.BLACK_LIST_RESP, PlayerBlackListResp);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.FRIEND_DEL_RESP, ReceivedDelResp);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.FRIEND_ADD_FOE_RESP, ReceivedAddFoeResp);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.FRIEND_LIST_UPDATE_RESP, ReceivedUpdateResp);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.FRIEND_LOGIN_NOTICE_RESP, ReceivedLoginNoticeResp);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.FRIEND_LOGOUT_NOTICE_RESP, ReceivedLogOutNoticeResp);
    }

    //获取好友列表
    public List<FriendInfo> GetFriendInfoList(Social_NewPanel.MenuType _type)
    {
        // Returns the manager's own list instances, not copies, so a caller that edits them
        // changes the cached state; an unmatched menu type gets a fresh empty list on each call.
        switch (_type)
        {
            case Social_NewPanel.MenuType.Friend:
                return FriendList;

            case Social_NewPanel.MenuType.Enemy:
                return EnemyList;

            case Social_NewPanel.MenuType.BlackList:
                return BlackList;

            case Social_NewPanel.MenuType.Recommend:
                return RecommendFriendList;
        }

        return new List<FriendInfo>();
    }

    //---------------------------------------------UpdateOneData
    private void UpdatePanel(FriendInfo info)
    {
        // Every panel helper looks the panel up by prefab path and acts only when it exists and is
        // active in the hierarchy, so while it is hidden only the cached lists change.
        Social_NewPanel panel = ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/Social/SocialPanel") as Social_NewPanel;
        if (panel != null && panel.gameObject.activeInHierarchy)
        {
            panel.InitFriendInfoList(info);
        }
    }

    private void UpdatePanel(FriendInfo info, bool isFriend, bool isEnemy)
    {
        Social_NewPanel panel = ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/Social/SocialPanel") as Social_NewPanel;
        if (panel != null && panel.gameObject.activeInHierarchy)
        {
            panel.InitFriendInfoList(info, isFriend, isEnemy);
        }
    }

    private void UpdatePlayerStatus(FriendInfo info, bool isFriend, bool isEnemy)
    {
        Social_NewPanel panel = ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/Social/SocialPanel") as Social_NewPanel;
        if (panel != null && panel.gameObject.activeInHierarchy)
        {
            panel.UpdatePlayerStatus(info, isFriend, isEnemy);
        }
    }

    private void UpdateRecommend()
    {
        Social_NewPanel panel = ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/Social/SocialPanel") as Social_NewPanel;
        if (panel != null && panel.gameObject.activeInHierarchy)
        {
            panel.InitRecommendFriendList();
        }
    }

    private void UpdateBlackList()
    {
        Social_NewPanel panel = ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/Social/SocialPanel") as Social_NewPanel;
        if (panel != null && panel.gameObject.activeInHierarchy)
        {
            panel.InitBlackListScrollView();
        }
    }

    private void UpdatePanelForDelFriend(FriendInfo info, bool isFriend, bool isEnemy)
    {
        Social_NewPanel panel = ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/Social/SocialPanel") as Social_NewPanel;
        // Unlike the other helpers this one skips the activeInHierarchy check, so deletions reach
        // the panel whenever it exists, hidden or not.
        if (panel != null)
        {
            panel.DelFriendUpdateScrollView(info, isFriend, isEnemy);
        }
    }

    private void ReceivedLoginNoticeResp(params object[] args)
    {
        FriendInfo notifyPlayerInfo = null;
        FriendLoginNoticeResp resp = args[1] as FriendLoginNoticeResp;
        bool isFriend = false;
        bool isEnemy = false;
        // group_type 1 selects the friend list and any other value is looked up among enemies.
        // Only an existing entry is replaced; an unknown id is logged as a warning, not added.
        if (resp.friend_info.group_type == 1)
        {
            for (int i = 0; i < FriendList.Count; ++i)
            {
                if (FriendList[i].id == resp.friend_info.id)
                {
                    notifyPlayerInfo = resp.friend_info;
                    // The whole cached entry is swapped for the server's copy, not just its
                    // status.
                    FriendList[i] = resp.friend_info;
                    isFriend = true;
                    break;
                }
            }
        }
        else
        {
            for (int i = 0; i < EnemyList.Count; ++i)
            {
                if (EnemyList[i].id == resp.friend_info.id)
                {
                    notifyPlayerInfo = resp.friend_info;
                    EnemyList[i] = resp.friend_info;
                    isEnemy = true;
                    break;
                }
            }
        }

        if (notifyPlayerInfo != null)
        {
            UpdatePlayerStatus(notifyPlayerInfo, isFriend, isEnemy);
        }
        else
        {
            Debug.LogWarning("ReceivedLoginNoticeResp can not find id == [" + resp.friend_info.id + "] name == [" + resp.friend_info.name + "] friend or enemy!!");
        }
    }

    private void ReceivedLogOutNoticeResp(params object[] args)
    {
        FriendInfo notifyPlayerInfo = null;
        bool isFriend = false;
        bool isEnemy = false;
        FriendLogoutNoticeResp resp = args[1] as FriendLogoutNoticeResp;
        // The logout notice carries only an id, so friends are searched first and enemies only
        // when no friend matched; the matched entry's status is set to 0 in place.
        for (int i = 0; i < FriendList.Count; ++i)
        {
            if (FriendList[i].id == resp.friend_id)
            {
                FriendList[i].status = 0;
                notifyPlayerInfo = FriendList[i];
                isFriend = true;
                break;
            }
        }

        if (!isFriend)
        {
            for (int i = 0; i < EnemyList.Count; ++i)
            {
                if (EnemyList[i].id == resp.friend_id)
                {
                    EnemyList[i].status = 0;
                    notifyPlayerInfo = EnemyList[i];
                    isEnemy = true;
                    break;
                }
            }
        }

        if (notifyPlayerInfo != null)
        {
            UpdatePlayerStatus(notifyPlayerInfo, isFriend, isEnemy);
        }
        else
        {
            JZLog.LogError("ReceivedLogOutNoticeResp can not find id == [" + resp.friend_id + "] friend or enemy!!", "");
        }
    }

    //好友创建角色时同步好友关系
    private void ReceivedSelectResp(params object[] args)
    {
        FriendSelectResp resp = args[1] as FriendSelectResp;

        // Split the server's full set by group_type: 1 goes to friends, anything else to enemies.
        List<FriendInfo> updateFriend = new List<FriendInfo>();
        List<FriendInfo> updateEnemy = new List<FriendInfo>();
        for (int i = 0; i < resp.friend_info.Length; ++i)
        {
            var info = resp.friend_info[i];
            if (info.group_type == 1)
            {
                updateFriend.Add(info);
            }
            else
            {
                updateEnemy.Add(info);
            }
        }

        // Replaces a cached list with the server's set. When the cache is empty the panel gets one
        // call with null info; otherwise only entries whose id is new get a panel call. Example:
        // cache [A,B], server [B,C] gives one call for C and the cache becomes [B,C]; A leaving
        // triggers no panel call.
        Action<List<FriendInfo>, List<FriendInfo>, bool> updateDbFriend = (listSrc, listDst, isFriend) =>
        {
            if (listSrc.Count == 0)
            {
                listSrc.Clear();
                listSrc.AddRange(listDst.GetRange(0, listDst.Count));
                UpdatePanel(null, isFriend, !isFriend);
            }
            else
            {
                // The compare reads listSrc in its constructor, so it must run before listSrc is
                // cleared below.
                var compare = new FriendInfoListCompare(listSrc, listDst);
                var addList = compare.GetAddList();
                int addIndex, addCount = addList.Count;
                for (addIndex = 0; addIndex < addCount; ++addIndex)
                {
                    UpdatePanel(addList[addIndex], isFriend, !isFriend);
                }

                listSrc.Clear();
                listSrc.AddRange(listDst.GetRange(0, listDst.Count));
            }
        };

        updateDbFriend(FriendList, updateFriend, true);
        updateDbFriend(EnemyList, updateEnemy, false);
    }

    private void ReceivedFindResp(params object[] args)
    {
        FriendFindResp resp = args[1] as FriendFindResp;

        FriendInfo[] list = resp.friend_info;

        // Each find response replaces the recommendation list wholesale, then the panel rebuilds
        // it.
        RecommendFriendList.Clear();

        for (int i = 0; i < list.Length; i++)
        {
            RecommendFriendList.Add(list[i]);
        }

        UpdateRecommend();
    }

    private void ReceivedAddFriendResp(params object[] args)
    {
        // Removes only the first recommendation whose name matches and breaks out at once, so the
        // shifted indexes after RemoveAt are never walked.
        Action<string> removeFriend = (name) =>
        {
            for (int index = RecommendFriendList.Count, i = 0; i < index; i++)
            {
                if (RecommendFriendList[i].name == name)
                {
                    RecommendFriendList.RemoveAt(i);
                    break;
                }
            }
        };

        FriendAddResp resp = args[1] as FriendAddResp;

        FriendAddStatus[] list = resp.friend_add_list;

        // Comparing the count before and after avoids a panel rebuild when none of the added names
        // was being recommended.
        int startCount = RecommendFriendList.Count;

        for (int index = list.Length, i = 0; i < index; i++)
        {
            removeFriend(list[i].name);
        }

        if (RecommendFriendList.Count != startCount) UpdateRecommend();
    }

    private void ReceivedUpdateResp(params object[] args)
    {
        FriendListUpdateResp resp = args[1] as FriendListUpdateResp;

        FriendInfo friendInfo;
        // Reset for each entry: the entry either replaces the cached one with the same id or is
        // appended to the list its group_type picks (1 for friends, anything else for enemies).
        bool hasData = true;

        for (int index = resp.friend_info.Length, i = 0; i < index; i++)
        {
            friendInfo = resp.friend_info[i];
            if (friendInfo.group_type == 1)
            {
                hasData = false;
                for (int j = 0; j < FriendList.Count; ++j)
                {
                    if (FriendList[j].id == friendInfo.id)
                    {
                        FriendList[j] = friendInfo;
                        hasData = true;
                        break;
                    }
                }

                if (!hasData)
                {
                    FriendList.Add(friendInfo);
                }
            }
            else
            {
                hasData = false;
                for (int j = 0; j < EnemyList.Count; ++j)
                {
                    if (EnemyList[j].id == friendInfo.id)
                    {
                        EnemyList[j] = friendInfo;
                        hasData = true;
                        break;
                    }
                }
                if (!hasData)
                {
                    EnemyList.Add(friendInfo);
                }
            }
        }

        // Panel refreshes run only after every entry is merged, once per entry in response order.
        for (int index = resp.friend_info.Length, i = 0; i < index; i++)
        {
            UpdatePanel(resp.friend_info[i]);
        }
    }

    private void ReceivedDelResp(params object[] args)
    {
        FriendDelResp resp = args[1] as FriendDelResp;

        // Friends are searched before enemies; the first id match is removed and the method
        // returns, so an id present in both lists loses only its friend entry.
        for (int index = FriendList.Count, i = 0; i < index; ++i)
        {
            FriendInfo info = FriendList[i];
            if (info.id == resp.id)
            {
                FriendList.RemoveAt(i);
                UpdatePanelForDelFriend(info, true, false);
                return;
            }
        }

        for (int index = EnemyList.Count, i = 0; i < index; ++i)
        {
            FriendInfo info = EnemyList[i];
            if (info.id == resp.id)
            {
                EnemyList.RemoveAt(i);
                UpdatePanelForDelFriend(info, false, true);
                return;
            }
        }
    }

    private void PlayerBlackListResp(params object[] args)
    {
        playerBlackList = args[1] as BlackListResp;
        // The list is rebuilt from the array on every response, while the raw response stays in
        // playerBlackList.
        BlackList = new List<FriendInfo>(playerBlackList.black_list);

        UpdateBlackList();
    }

    private void ReceivedAddFoeResp(params object[] args)
    {
        FriendAddFoeResp resp = args[1] as FriendAddFoeResp;
        TipsManager.ShowOTTip("friend_add_foe", resp.name);
    }

    /// <summary>
    /// Linear scan of the cached black list; it reflects the last BLACK_LIST_RESP, not block
    /// requests still awaiting a reply.
    /// </summary>
    public bool IsInBlackList(long id)
    {
        for (int index = BlackList.Count, i = 0; i < index; i++)
        {
            if (BlackList[i].id == id)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Runs on GET_HERO_INFO and only asks for tracking counts; the answer is stored in
    /// nFriendTrackingTime by ReceivedTrackingTimeResp.
    /// </summary>
    private void SentSocialInfo(params object[] args)
    {
        FriendTrackingTimeReq req = new FriendTrackingTimeReq();
        ProtocolManager.instance.SendMessage(CommandCode.FRIEND_TRACKING_TIME_REQ, req);
    }

    /// <summary>
    /// Sends the block request only; BlackList itself is changed solely by PlayerBlackListResp.
    /// </summary>
    public void AddPlayerToBlackList(long playerId)
    {
        ChatBlockReq req = new ChatBlockReq();
        req.player_id = playerId;
        ProtocolManager.instance.SendMessage(CommandCode.CHAT_BLOCK_REQ, req);
    }

    public  void RemovePlayerFromBlackList(long playerId)
    {
        ChatBlockCancelReq req = new ChatBlockCancelReq();
        req.player_id = playerId;
        ProtocolManager.instance.SendMessage(CommandCode.CHAT_BLOCK_CANCEL_REQ, req);
    }

    private void ReceivedWishingList(params object[] args)
    {

        nWishListResp = args[1] as WishingListResp;

        WishingInfo[] arrayWish = nWishListResp.wishing_info;
        
        // Red point Social1: with exactly one wish it is 1 only when that wish's reward_status is
        // 1; with zero or several wishes it is forced to 1. E.g. one wish with status 0 gives 0,
        // two wishes give 1. A null array leaves the point as it was, but the event still fires.
        if(arrayWish != null)
        {
            if(arrayWish.Length == 1)
            {
                ManagerTemplate<RedPointManager>.instance.updateRedPoint("Social1", arrayWish[0].reward_status == 1 ? 1 : 0);
            }else
            {
                ManagerTemplate<RedPointManager>.instance.updateRedPoint("Social1",1);
            }
        }

        EventManager.instance.DispatchEvent(SocialManager.instance, "GUILD_WISHING_UPDATED");

    }


    private void ReceivedTrackingTimeResp(params object[] args)
    {

        nFriendTrackingTime = args[1] as FriendTrackingTimeResp;

    }

    private void ReceivedUseTranckingResp(params object[] args)
    {

        // Only the result is cached; the panel callback runs whenever the panel exists, active or
        // not.
        nFriendTrackingDec = args[1] as FriendUseTrackingResp;

        Social_NewPanel panel = ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/Social/SocialPanel") as Social_NewPanel;

        if(panel != null)
        {
            panel.GetZhuiZongEndCallBack();
        }

    }

    //更新列表某个玩家状态
	void changeInfo(FriendInfo _friendInfo){
		
		// Here only group_type 2 selects enemies and every other value uses friends, the reverse
		// of the default in the login handler; just status is copied onto the cached entry before
		// the panel refresh.
		List<FriendInfo> _list = FriendList;

		if (_friendInfo.group_type == 2) {
		
			_list = EnemyList;

		}

		foreach (FriendInfo info in _list) {

			if (info.id == _friendInfo.id) {

				info.status = _friendInfo.status;
				UpdatePanel(info);

				break;
			
			}


		}

		
	}



    private void ReceivedBlessingResp(params object[] args)
    {
        SeekingBlessingsResp resp = args[1] as SeekingBlessingsResp;


        // Every response is queued, and the main menu shows the queue length.
        receivedBlessingList.Add(resp);

        ManagerTemplate<UIManager>.instance.MainMenuUI.actionButtonGroup.UpdateBlessingCount(receivedBlessingList.Count);
    }


    //一键福佑
    public void BlessingAllFriends()
    {
        // Sends one blessing notification per queued request through the PureMVC facade, keyed by
        // the sender's player_id, then empties the queue so a second call sends nothing until new
        // requests arrive.
        receivedBlessingList.ForEach(e =>
        {
            Facade.Instance.SendNotification(Social_NewCommand.NAME, e.player_id, "_SOCIAL_BLESSING");
        });

        receivedBlessingList.Clear();
    }


    public bool IsMyFriend(long id)
    {
        bool isFriend = false;
        var index = FriendList.FindIndex(e => e.id == id);
        if(index != -1)
        {
            isFriend = true;
        }
        return isFriend;
    }


    //删除好友
    public void DeleteFriend(long id)
    {
        FriendDelReq req = new FriendDelReq();
        req.id = id;
        ProtocolManager.instance.SendMessage(CommandCode.FRIEND_DEL_REQ, req);
    }

    public bool GetRewardShine()
    {
        // True when any invite reward has status 0, the same test the Social5 badge count uses.
        if(inviteRewardResp!=null)
        {
            for (int i = 0; i < inviteRewardResp.reward_list.Length; i++)
            {
                if (inviteRewardResp.reward_list[i].status == 0)
                    return true;
            }
        }
        return false;
    }



    private void ReceivedInviteRewardResp(params object[] args)
    {
        inviteRewardResp = args[1] as InviteRewardResp;
        InviteRewardDataInfo[] list = inviteRewardResp.reward_list;

        RedPointNode node = ManagerTemplate<RedPointManager>.instance.getNode("Social5");
        if (isFirstReceiveInvite)
        {
            isFirstReceiveInvite = false;
        }

        // The badge number is how many rewards have status 0, e.g. statuses [0,1,0] give 2; the
        // node is updated only when RedPointManager has it.
        int showRed = 0;
        foreach (InviteRewardDataInfo info in list)
        {
            if (info.status == 0)
            {
                showRed++;
            }
        }

        if (node != null)
        {
            node.updateNum(showRed);
        }

        Social_NewPanel panel = ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/Social/SocialPanel") as Social_NewPanel;

        // Unity's object truth test also fails for a destroyed panel, not only for null.
        if (panel)
        {
            panel.refreshAwardsPanel();
        }
    }

    private void ReceivedInviteCodeResp(params object[] args)
    {
        inviteCodeResp = args[1] as InviteInfoResp;

        // Listeners read the stored inviteCodeResp after this event, so the field must be set
        // first.
        EventManager.instance.DispatchEvent(SocialManager.instance, "_SOCIAL_INVITE_CODE_UPDATE");
    }

    private void ReceivedInviteFriendListResp(params object[] args)
    {
        inviteFriendListResp = args[1] as InviteListResp;

        EventManager.instance.DispatchEvent(SocialManager.instance, "_SOCIAL_INVITE_FRIEND_LIST_UPDATE");
    }


    /// <summary>
    /// Collects entries of the new list whose id is absent from the old one; ids that disappeared
    /// are not reported. All work is done once in the constructor with a nested scan.
    /// </summary>
    private class FriendInfoListCompare
	    {
        private List<FriendInfo> mListSrc;
        private List<FriendInfo> mListDst;

        private List<FriendInfo> mListAdd;


        public FriendInfoListCompare(List<FriendInfo> listSrc, List<FriendInfo> listDst)
        {
            mListSrc = listSrc;
            mListDst = listDst;
            mListAdd = new List<FriendInfo>();

            Initialization();
        }

        private void Initialization()
        {
            int dstIndex, dstCount = mListDst.Count;
            for (dstIndex = 0; dstIndex < dstCount; ++dstIndex)
            {
                var info = mListDst[dstIndex];
                if (!IsListContain(mListSrc, info.id))
                {
                    mListAdd.Add(info);
                }
            }
        }

        private bool IsListContain(List<FriendInfo> listInfo, long id)
        {
            int infoIndex, infoCount = listInfo.Count;
            for (infoIndex = 0; infoIndex < infoCount; ++infoIndex)
            {
                if (listInfo[infoIndex].id == id)
                {
                    return true;
                }
            }
            return false;
        }

        public List<FriendInfo> GetAddList()
        {
            return mListAdd;
        }
    }
}
