/*
 * Keeps the client's copy of the player's team and turns server team messages into local state,
 * tips and UI events. OnInit registers handlers for each response type, and OnDispose removes them
 * again. The handlers write mTeamInfoResp (team id, role, dungeon target) and mListMember (the
 * members), then dispatch events so views can refresh. Query methods such as IsInParty, IsMeLeader
 * and GetLeaderInfo read only these two fields. IsInParty needs both, and AddTeamMember reads
 * mTeamInfoResp.dungeon, so a team info reply is expected before member additions.
 * DelayCallManager timers drive the invite cooldowns, the dungeon-target cooldown, the panel-open
 * window and the full-team countdown.
 */
using PrireLin.Managers;
using NetProtocol;
using System.Collections.Generic;
using UnityEngine;
public class PartyManager : ManagerTemplate<PartyManager>
{
    public static string Find = "寻找队友";
    public static string Create = "点击组队";

    /// <summary>
    /// Latest nearby-team reply, replaced whole by each successful OnGetNearPlayerListResp; the
    /// scene position reply below is kept the same way.
    /// </summary>
    private NearbyPlayerTeamInfoResp mNearPlayerInfoResp;
    private PlayerScenePositionResp mPlayerSencePositionResp;
    /// <summary>
    /// Detailed info for team members, at most one entry per player_info.id, filled by the replies
    /// to ReqGetMemberInfo.
    /// </summary>
    public List<PlayerGetOtherPlayerInfoResp> mListOtherMeberInfo = new List<PlayerGetOtherPlayerInfoResp>();
    /// <summary>
    /// Team lists keyed by the index carried in DungeonTeamInfoResp; each reply replaces the list
    /// for its index and leaves other indexes as they were.
    /// </summary>
    private Dictionary<int, List<TeamInfo>> _teamInfoWithDungeon = new Dictionary<int, List<TeamInfo>>();
    private List<NearbyPlayer> _nearbyPlayers = new List<NearbyPlayer>();
    /// <summary>
    /// Set while a CdUpdate timer is running, so that AddCd never starts a second one; CdUpdate
    /// clears it when it exits.
    /// </summary>
    private bool _hasRuningTimer = false;
    /// <summary>
    /// The local member list. Entries are the objects taken from the server messages, and the hp,
    /// position and leader handlers change them in place.
    /// </summary>
    private List<PlayerTeamMemberInfo> mListMember = new List<PlayerTeamMemberInfo>();
    /// <summary>
    /// Member appearance replies, at most one per id; a newer reply for the same id replaces the
    /// older one.
    /// </summary>
    private List<PlayerImageQueryResp> mListMemberOutLook = new List<PlayerImageQueryResp>();
    public int WorldInviteCd = 0;
    public int GuildInviteCd = 0;
    /// <summary>
    /// Pending invite cooldowns; every entry loses one per CdUpdate tick and is dropped when it
    /// reaches zero.
    /// </summary>
    private List<InviteOrRequestPartyCD> _inviteCds = new List<InviteOrRequestPartyCD>();
    /// <summary>
    /// The last team info reply; null until the first one arrives, and after CleanTeamMemberInfo.
    /// </summary>
    private PlayerTeamInfoResp mTeamInfoResp;
    private TeamConveneResp teamConveneResp;
    /// <summary>
    /// True while a trip to the leader on another map is in progress, so OnSeneEntered can resume
    /// GoToLeader after the scene loads.
    /// </summary>
    private bool mIsGoToLeader;
    /// <summary>
    /// Starts at -30 so that the first ConveneTeamMember call passes the 30-second check at any
    /// non-negative time.
    /// </summary>
    private float mTeamConveneTime = -30;
    public int DungeonChallegeCd = 0;//副本5秒后开

    /// <summary>
    /// Open for a short window after SetOpenPanelFlag; during that window a team change seen in
    /// OnGetTeamInfo opens the party panel.
    /// </summary>
    private bool _canShowPartyPanel = false;
    private int _showPanelCd = 5;

    /// <summary>
    /// Drops the team reply and the members, so IsInParty returns false afterwards. The appearance
    /// and detailed-info lists are left as they are.
    /// </summary>
    public void CleanTeamMemberInfo()
    {
        mIsGoToLeader = false;
        mTeamInfoResp = null;
        teamConveneResp = null;
        mListMember.Clear();
    }

    #region 数据访问
    /// <summary>
    /// Clears a stale member list when the team reply no longer shows a valid team, so callers
    /// never get members for a team the player has left.
    /// </summary>
    public List<PlayerTeamMemberInfo> GetListMember()
    {
        if (mListMember.Count > 0 && !IsInParty())
        {
            mListMember.Clear();
        }
        return mListMember;
    }

    /// <summary>
    /// Returns the member whose position is Leader. If no member has that flag and exactly one
    /// member exists, it logs an error and returns that member. With no members, or with several
    /// members and no leader, it returns null.
    /// </summary>
    public PlayerTeamMemberInfo GetLeaderInfo()
    {
        var len = GetListMember().Count;
        for (int i = 0; i < len; ++i)
        {
            if (mListMember[i].position == (int)MemberType.Leader)
            {
                return mListMember[i];
            }
        }

        if (len == 1)
        {
            JZLog.LogError("Maybe Error!! , We have no Leader info but we have member info!!!");
            return mListMember[0];
        }
        return null;
    }

    /// <summary>
    /// True only when the team reply marks this player as leader and the leader entry in the member
    /// list has this player's id. If the two disagree it warns and returns false.
    /// </summary>
    public bool IsMeLeader()
    {
        if (!IsInParty())
            return false;

        if (mTeamInfoResp.team_pos != (int)MemberType.Leader)
            return false;

        //本应该检查队长id 不过服务器没有发
        var leader = GetLeaderInfo();
        if (leader == null || leader.id != PlayerManager.me.id)
        {
            Debug.LogWarning("Your team data is error!! , check server data!!");
            return false;
        }

        return true;
    }

    /// <summary>
    /// Three members count as full; AddTeamMember uses the same threshold of three to start the
    /// full-team flow.
    /// </summary>
    public bool IsPartyFull()
    {
        if (!IsInParty())
            return false;

        return mListMember.Count >= 3;
    }

    /// <summary>
    /// Linear search by id that ignores whether the player is in a party. It returns the stored
    /// object itself, so callers that change it change the list.
    /// </summary>
    public PlayerTeamMemberInfo GetMemberByID(long id)
    {
        int len = mListMember.Count;
        for (int i = 0; i < len; ++i)
        {
            if (mListMember[i].id == id)
            {
                return mListMember[i];
            }
        }

        return null;
    }

    public bool IsTeamMember(long id)
    {
        return GetMemberByID(id) != null;
    }

    /// <summary>
    /// Monsters and NPCs are rejected before the id lookup, so an id that happens to equal a
    /// member's id cannot match them.
    /// </summary>
    public bool IsTargetInParty(PlayerVO selectedTarget)
    {
        if (!IsInParty())
            return false;

        if (selectedTarget.type == PlayerData.PlayerType.Monster)
            return false;

        if (selectedTarget.type == PlayerData.PlayerType.NPC)
            return false;

        return GetMemberByID(selectedTarget.playerID) != null;
    }

    /// <summary>
    /// Falls back to PartyTarget.None when there is no valid team, so callers never read a stale
    /// dungeon from an old reply.
    /// </summary>
    public int GetCurrentPartyTarget()
    {
        if (!IsInParty())
        {
            return (int)DungeonsManager.PartyTarget.None;
        }
        else
        {
            return mTeamInfoResp.dungeon;
        }
    }

    /// <summary>
    /// Returns a copy, so callers can change it without affecting the stored list. Returns null if
    /// no reply for this index has arrived yet.
    /// </summary>
    public List<TeamInfo> GetDungeonTeamInfosByDungeonIndex(int index)
    {
        if (!_teamInfoWithDungeon.ContainsKey(index))
        {
            return null;
        }

        return new List<TeamInfo>(_teamInfoWithDungeon[index]);
    }

    /// <summary>
    /// Concatenates the lists of every index into a new list, in the dictionary's enumeration
    /// order; the result is empty when no replies have arrived.
    /// </summary>
    public List<TeamInfo> GetAllTeamInfo()
    {
        var allInfo = new List<TeamInfo>();
        foreach (var each in _teamInfoWithDungeon)
        {
            allInfo.AddRange(each.Value);
        }

        return allInfo;
    }

    /// <summary>
    /// Copy of the last NearbyPlayerResp list, so callers cannot change the cached list.
    /// </summary>
    public List<NearbyPlayer> GetNearbyPlayers()
    {
        return new List<NearbyPlayer>(_nearbyPlayers);
    }
    #endregion

    #region 数据请求
    /// <summary>
    /// Sends one detailed-info request per member, the player included; each reply is merged in
    /// OnGetOtherPlayerAllInfoResp.
    /// </summary>
    public void ReqGetMemberInfo()
    {
        int len = mListMember.Count;
        for (int i = 0; i < len; ++i)
        {
            var playerInfo = new PlayerGetOtherPlayerInfoReq();
            playerInfo.id = mListMember[i].id;
            ProtocolManager.instance.SendMessage((int)ProtocolConfig.ServerMsgId.PlayerGetOtherPlayerInfoReq, playerInfo);
        }
    }
    #endregion

    /// <summary>
    /// All four conditions must hold: a reply exists, the team id is non-zero, the role is Leader
    /// or Member, and at least one member is stored. Any one failing means no party.
    /// </summary>
    public bool IsInParty()
    {
        if (mTeamInfoResp == null)
        {
            return false;
        }

        if (mTeamInfoResp.team_id == 0)
        {
            return false;
        }

        if (mTeamInfoResp.team_pos !=
                (int)MemberType.Leader &&
            mTeamInfoResp.team_pos !=
                (int)MemberType.Member)
        {
            return false;
        }

        if (mListMember.Count == 0)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Moves the player toward the leader, but only on the map types listed below. If the leader is
    /// on another map, path guidance starts and mIsGoToLeader stays set. OnSeneEntered then calls
    /// this again after the new scene loads, and the second call takes the same-map branch.
    /// </summary>
    public void GoToLeader()
    {
        var info = ManagerTemplate<PartyManager>.instance.GetLeaderInfo();
        if (info == null)
        {
            return;
        }

        var cfg = ManagerTemplate<MapSceneManager>.instance.getMapInfo(MapSceneManager.curMapID);
        if (cfg == null)
        {
            return;
        }

        switch (cfg.sceneType)
        {
            case (int)MapSceneManager.MapType.Main:
            case (int)MapSceneManager.MapType.Mine:
            case (int)MapSceneManager.MapType.Arena:
            case (int)MapSceneManager.MapType.Worldboss:
                {
                    mIsGoToLeader = true;
                    FightManager.CleanAutoTaskAndMove();
                    // The leader's scene_id and x/y are the values last written by member updates
                    // and OnGetMemberPos.
                    if (info.scene_id != MapSceneManager.curMapID)
                    {
                        ManagerTemplate<PathGuideManager>.instance.GuideTo(info.scene_id);
                    }
                    else
                    {
                        ManagerTemplate<PathGuideManager>.instance.CancelPathGuide();
                        // A random point up to 3 units from the leader is rounded to whole tiles,
                        // e.g. an offset of (1.6, -2.2) gives x+2 and y-2. This stops the player
                        // landing on exactly the leader's tile.
                        var offset = Random.insideUnitCircle * 3;
						ManagerTemplate<PathGuideManager>.instance.MoveToPosition(info.x + Mathf.RoundToInt(offset.x), info.y + Mathf.RoundToInt(offset.y));
                        // The trip ends here, so a later scene load does not start it again.
                        mIsGoToLeader = false;
                    }
                    break;
                }
            // Dungeon-type maps and any unlisted scene type only show the "cannot enter" tip and
            // leave mIsGoToLeader unchanged.
            case (int)MapSceneManager.MapType.Dungeon1:
            case (int)MapSceneManager.MapType.Dungeon2:
            case (int)MapSceneManager.MapType.Binding:
            case (int)MapSceneManager.MapType.Dungeon3:
            default:
                {
                    TipsManager.ShowTip("队长位置不可进入");
                    break;
                }
        }
    }
    /// <summary>
    /// Sends a convene reply with reply set to 0; it is the cancel action of the convene panel
    /// built in OnGetTeamConvene.
    /// </summary>
    public void ReqTeamConvene()
    {
        var req = new TeamConveneReplyReq();
        req.reply = 0;
        ProtocolManager.instance.SendMessage((int)ProtocolConfig.ServerMsgId.TeamConveneReplyReq, req);
    }

    #region 历史请求CD
    /// <summary>
    /// Records a cooldown for an id and starts the shared ticking timer if none is running.
    /// Repeated calls for the same id add separate entries, and GetInviteCdById reads only the
    /// first of them.
    /// </summary>
    public void AddCd(long id, int cd)
    {
        _inviteCds.Add(new InviteOrRequestPartyCD() { Id = id, Cd = cd });

        if (_hasRuningTimer)
        {
            return;
        }

        DelayCallManager.Instance().AddDelay(CdUpdate, null, TimeSpan, true, false, true);
        _hasRuningTimer = true;
    }

    /// <summary>
    /// Timer callback that decrements every cooldown once per tick. When no entries are left it
    /// clears _hasRuningTimer and exits, so the next AddCd starts a new timer.
    /// </summary>
    private DelayCallManager.Repeat CdUpdate(object msgArg)
    {
        if (_inviteCds.Count < 1)
        {
            _hasRuningTimer = false;
            return DelayCallManager.Repeat.Exit;
        }

        for (int i = 0; i < _inviteCds.Count; i++)
        {
            _inviteCds[i].Cd--;

            if (_inviteCds[i].Cd <= 0)
            {
                _inviteCds.Remove(_inviteCds[i]);
                // The removal shifts later entries down one place, so the index steps back to
                // visit the entry that moved into this slot.
                i--;
            }
        }

        return DelayCallManager.Repeat.Continue;
    }

    /// <summary>
    /// Returns 0 for an id with no entry. For example, after AddCd(7, 3) and two ticks it returns
    /// 1, and after the third tick it returns 0 because the entry has been removed.
    /// </summary>
    public int GetInviteCdById(long id)
    {
        var index = _inviteCds.FindIndex(e => e.Id == id);
        return index == -1 ? 0 : _inviteCds[index].Cd;
    }
    #endregion

    #region 获取
    public List<PlayerImageQueryResp> GetListMemberOutLook()
    {
        return mListMemberOutLook;
    }
    public List<PlayerGetOtherPlayerInfoResp> GetListOtherMemberInfo()
    {
        return mListOtherMeberInfo;
    }

    public PlayerScenePositionResp GetPlayerScenePositionResp()
    {
        return mPlayerSencePositionResp;
    }

    /// <summary>
    /// Returns the stored reply even when IsInParty would be false, and null before any reply
    /// arrives; callers need their own checks.
    /// </summary>
    public PlayerTeamInfoResp GetTeamInfoResp()
    {
        IsInParty();
        return mTeamInfoResp;
    }
    #endregion

    /// <summary>
    /// Every handler registered here is removed in OnDispose with the same message id and delegate;
    /// the two lists must stay matched when one is changed.
    /// </summary>
    protected override void OnInit()
    {
        //组队协议
        ProtocolManager.instance.AddProtocolListent((int)ProtocolConfig.ServerMsgId.PlayerTeamMembersResp, OnGetMemberInfo);
        ProtocolManager.instance.AddProtocolListent((int)ProtocolConfig.ServerMsgId.PlayerCreateTeamResp, OnCreateTeamResp);
        ProtocolManager.instance.AddProtocolListent((int)ProtocolConfig.ServerMsgId.PlayerTeamInfoResp, OnGetTeamInfo);
        ProtocolManager.instance.AddProtocolListent((int)ProtocolConfig.ServerMsgId.PlayerKickTeamResp, OnKickMemberResp);
        ProtocolManager.instance.AddProtocolListent((int)ProtocolConfig.ServerMsgId.PlayerAppointTeamerResp, OnLeaderChangeResp);
        ProtocolManager.instance.AddProtocolListent((int)ProtocolConfig.ServerMsgId.PlayerRandomJoinResp, OnRandomJoinResp);
        ProtocolManager.instance.AddProtocolListent((int)ProtocolConfig.ServerMsgId.PlayerImageQueryResp, OnGetMemberImage);
        ProtocolManager.instance.AddProtocolListent((int)ProtocolConfig.ServerMsgId.PlayerGetOtherPlayerInfoResp, OnGetOtherPlayerAllInfoResp);
        ProtocolManager.instance.AddProtocolListent((int)ProtocolConfig.ServerMsgId.NearbyPlayerTeamInfoResp, OnGetNearPlayerListResp);
        ProtocolManager.instance.AddProtocolListent((int)ProtocolConfig.ServerMsgId.PlayerScenePositionResp, OnGetNearPlayerSencePositionResp);
        ProtocolManager.instance.AddProtocolListent((int)ProtocolConfig.ServerMsgId.PlayerTeamMemberHpUpdateResp, OnGetMemberHp);
        ProtocolManager.instance.AddProtocolListent((int)ProtocolConfig.ServerMsgId.PlayerTeamMemberPosUpdateResp, OnGetMemberPos);
        ProtocolManager.instance.AddProtocolListent((int)ProtocolConfig.ServerMsgId.TeamConveneResp, OnGetTeamConvene);

        //排队副本
        ProtocolManager.instance.AddProtocolListent((int)ProtocolConfig.ServerMsgId.DungeonTeamInfoResp, OnGetDungeonTeamInfo);
        ProtocolManager.instance.AddProtocolListent((int)ProtocolConfig.ServerMsgId.NearbyPlayerResp, OnGetNearbyPlayerInfo);
      
     
        EventManager.instance.AddEventListener(EventManager.instance, Global.SCENE_INITED, OnSeneEntered);
    }

    protected override void OnDispose()
    {
        //组队
        ProtocolManager.instance.RemoveProtocolListent((int)ProtocolConfig.ServerMsgId.PlayerTeamMembersResp, OnGetMemberInfo);
        ProtocolManager.instance.RemoveProtocolListent((int)ProtocolConfig.ServerMsgId.PlayerCreateTeamResp, OnCreateTeamResp);
        ProtocolManager.instance.RemoveProtocolListent((int)ProtocolConfig.ServerMsgId.PlayerTeamInfoResp, OnGetTeamInfo);
        ProtocolManager.instance.RemoveProtocolListent((int)ProtocolConfig.ServerMsgId.PlayerKickTeamResp, OnKickMemberResp);
        ProtocolManager.instance.RemoveProtocolListent((int)ProtocolConfig.ServerMsgId.PlayerAppointTeamerResp, OnLeaderChangeResp);
        ProtocolManager.instance.RemoveProtocolListent((int)ProtocolConfig.ServerMsgId.PlayerRandomJoinResp, OnRandomJoinResp);
        ProtocolManager.instance.RemoveProtocolListent((int)ProtocolConfig.ServerMsgId.PlayerImageQueryResp, OnGetMemberImage);
        ProtocolManager.instance.RemoveProtocolListent((int)ProtocolConfig.ServerMsgId.PlayerGetOtherPlayerInfoResp, OnGetOtherPlayerAllInfoResp);
        ProtocolManager.instance.RemoveProtocolListent((int)ProtocolConfig.ServerMsgId.NearbyPlayerTeamInfoResp, OnGetNearPlayerListResp);
        ProtocolManager.instance.RemoveProtocolListent((int)ProtocolConfig.ServerMsgId.PlayerScenePositionResp, OnGetNearPlayerSencePositionResp);
        ProtocolManager.instance.RemoveProtocolListent((int)ProtocolConfig.ServerMsgId.PlayerTeamMemberHpUpdateResp, OnGetMemberHp);
        ProtocolManager.instance.RemoveProtocolListent((int)ProtocolConfig.ServerMsgId.PlayerTeamMemberPosUpdateResp, OnGetMemberPos);
        ProtocolManager.instance.RemoveProtocolListent((int)ProtocolConfig.ServerMsgId.TeamConveneResp, OnGetTeamConvene);

        //副本
        ProtocolManager.instance.RemoveProtocolListent((int)ProtocolConfig.ServerMsgId.DungeonTeamInfoResp, OnGetDungeonTeamInfo);
        ProtocolManager.instance.RemoveProtocolListent((int)ProtocolConfig.ServerMsgId.NearbyPlayerResp, OnGetNearbyPlayerInfo);
        EventManager.instance.RemoveEventListener(EventManager.instance, Global.SCENE_INITED, OnSeneEntered);
    }

    #region 协议处理
    /// <summary>
    /// Applies a single change keyed by member id and returns whether the id was present before the
    /// change. Add inserts or replaces, Update replaces only an existing entry, and Remove deletes
    /// only an existing entry.
    /// </summary>
    private bool MemberListChange(PlayerTeamMemberInfo info, ListChangeType type)
    {
        int index = -1;
        int len = mListMember.Count;
        for (int i = 0; i < len; ++i)
        {
            if (mListMember[i].id == info.id)
            {
                index = i;
                break;
            }
        }

        switch (type)
        {
            case ListChangeType.Add:
                {
                    if (index == -1)
                    {
                        mListMember.Add(info);
 

                    }
                    else
                    {
                        mListMember[index] = info;
                      
 
                    }
                    break;
                }
            case ListChangeType.Update:
                {
                    if (index != -1)
                    {
                        mListMember[index] = info;
                    }
                    break;
                }
            case ListChangeType.Remove:
                {
                    if (index == -1)
                    {
                        //已经不在
                    }
                    else
                    {
                        mListMember.RemoveAt(index);
                    }
                    break;
                }
        }

        return index != -1;
    }

    /// <summary>
    /// Replaces the whole member list. The red point and the create-or-join event are dispatched
    /// even when the message carries no members.
    /// </summary>
    private void InitTeamMemberList(PlayerTeamMembersResp info)
    {
        mListMember.Clear();
        if (info == null || info.members == null)
        {
            //init null list
        }
        else if (info.members.Length != 0)
        {
            int len = info.members.Length;
            long my_id = PlayerManager.me.id;
            for (int i = 0; i < len; ++i)
            {
                PlayerTeamMemberInfo tmInfo = info.members[i];
                // A leader entry produces a different tip depending on whether the leader is this
                // player.
                if (tmInfo.position == (int)MemberType.Leader)
                {
                    if (tmInfo.id == my_id)
                    {
                        TipsManager.ShowOTTip("PARTY_BUILD");
                    }
                    else
                    {
                        TipsManager.ShowTip((int)TipsManager.TipType.PartyTeamIsFound, tmInfo.name);
                    }
                }
                MemberListChange(tmInfo, ListChangeType.Add);
            }
        }
 

        // Refresh redPoint
        ManagerTemplate<RedPointManager>.instance.updateRedPoint(Global.TEAM_CHANGE, 0);
        // 在这里发布队伍创建出来或者加入队伍
        EventManager.instance.DispatchEvent(ManagerTemplate<PartyManager>.instance, Global.PARTY_CREATE_OR_ADD);

    }
    /// <summary>
    /// Merges newly joined members. The join tip appears only for ids that were not already in the
    /// list, because MemberListChange returns false for those.
    /// </summary>
    private void AddTeamMember(PlayerTeamMembersResp info)
    {
        if (info == null || info.members == null || info.members.Length == 0)
        {
            return;
        }
        int len = info.members.Length;
        for (int i = 0; i < len; ++i)
        {
            PlayerTeamMemberInfo tmInfo = info.members[i];
            if (!MemberListChange(tmInfo, ListChangeType.Add))
            {
                TipsManager.ShowTip((int)TipsManager.TipType.PartyTeamIsOK, tmInfo.name);
            }
        }

        // Reads mTeamInfoResp without a null check, so a team info reply must have arrived before
        // the first Add message.
        var dungeonId = mTeamInfoResp.dungeon;
        // The full-team flow starts only with at least three members, a dungeon target set, and an
        // activity_state other than 1.
        if (mListMember.Count >= 3
            && dungeonId != (int)DungeonsManager.PartyTarget.None//服务器数据没刷新完成
            && mTeamInfoResp.activity_state != 1)
        {
            FullMenberHandle(dungeonId);
        }

        // The red point turns on only when another player is in the team, that is with two or more
        // members.
        ManagerTemplate<RedPointManager>.instance.updateRedPoint(Global.TEAM_CHANGE, mListMember.Count > 1 ? 1 : 0);
    }

    #region 队伍满员
    public void SetOpenPanelFlag()
    {
        // Restarts the window instead of stacking timers. It opens for 5 ticks of a timer whose
        // interval is the current frame rate, 1f / Time.deltaTime, which gives 60 at 60 fps.
        CancelOpenPanelFlag();
        _canShowPartyPanel = true;
        _showPanelCd = 5;
        //起个timer
        DelayCallManager.Instance().AddDelay(UpdateShowPanelCd, null, (int)(1f / Time.deltaTime), true, false, true);
    }

    /// <summary>
    /// Counts the window down, closing it and exiting the timer after the fifth tick: 5 goes to 4,
    /// 3, 2, 1 and then 0.
    /// </summary>
    public DelayCallManager.Repeat UpdateShowPanelCd(object msg)
    {
        _showPanelCd--;
        if (_showPanelCd <= 0)
        {
            _canShowPartyPanel = false;
            _showPanelCd = 0;
            return DelayCallManager.Repeat.Exit;
        }
        return DelayCallManager.Repeat.Continue;
    }

    /// <summary>
    /// Closes the window at once and removes its timer; it is safe to call when no timer is
    /// running.
    /// </summary>
    public void CancelOpenPanelFlag()
    {
        _canShowPartyPanel = false;
        _showPanelCd = 0;
        DelayCallManager.Instance().RemoveDelay(UpdateShowPanelCd);
    }

    /// <summary>
    /// 满员后倒计时
    /// 参数是队伍id
    /// </summary>
    private void FullMenberCdOver(object msgArg)
    {
     
        // The countdown callback first closes the full-team prompt and then sends a quit only if
        // this player still leads the team whose id was captured when the countdown started.
        ManagerTemplate<UIManager>.instance.CloseUIPanel(ResConfig.COMMON_TIP_PANEL, true);
        if (!ManagerTemplate<PartyManager>.instance.IsMeLeader())
        {
            return;
        }

        // msgArg is the team id boxed as a long by the AddDelay call in FullMenberHandle.
        var teamId = (long)msgArg;
        if (teamId != ManagerTemplate<PartyManager>.instance.GetTeamInfoResp().team_id)
        {
            return;
        }

        var req = new PlayerQuitTeamReq();
        ProtocolManager.instance.SendMessage((int)ProtocolConfig.ServerMsgId.PlayerQuitTeamReq, req);
    }

    /// <summary>
    /// Stops the pending auto-quit countdown; both buttons of the full-team prompt call this.
    /// </summary>
    public void CancelFullMenberCd()
    {
        DelayCallManager.Instance().RemoveDelay(FullMenberCdOver);
    }

    /// <summary>
    /// 队伍满员处理
    /// </summary>
    private void FullMenberHandle(int dungeonId)
    {
        // Only the leader gets the prompt and the countdown. The countdown receives the current
        // team id, so FullMenberCdOver can ignore it if the team has changed in the meantime.
        if (!ManagerTemplate<PartyManager>.instance.IsMeLeader())
        {
            return;
        }

        //添加计时
        DelayCallManager.Instance().AddDelay(FullMenberCdOver, mTeamInfoResp.team_id, 900, true, false, true);

        var panelGo = ManagerTemplate<UIManager>.instance.ShowUIPanel(ResConfig.COMMON_TIP_PANEL, true);
        var panel = panelGo.GetComponent<TipPanel>();
        var tips = string.Format("您前往[fff072]{0}[-]的队伍已满员，是否立即前往？\n(如果您暂时不前往，将在[fff072]30[-]S自动取消并离队)", ManagerTemplate<DungeonsManager>.instance.GetTeamDungeonNameById(dungeonId));
        panel.SetTips(tips);
        // The dungeon config is read once here and captured by the OK handler below.
        var tbCfg = ManagerTemplate<DungeonsManager>.instance.GetTeamDungeonInfoById(dungeonId);

        // OK requests the dungeon start only when the level check passes. If the config is missing
        // it only logs errors. Either way it closes the prompt and cancels the auto-quit.
        panel.OnClickedOK = delegate()
        {


            if (tbCfg != null)
            {
                // The level must be at least minLevel. With minLevel 30, a level-29 player
                // gets the "not enough level" tip.
                if (tbCfg.minLevel <= PlayerManager.me.lv)
                {
                    var req = new DungeonTeamStartReq();
                    ProtocolManager.instance.SendMessage((int)ProtocolConfig.ServerMsgId.DungeonTeamStartReq, req);
                }
                else
                {
                    TipsManager.ShowTip("等级不足无法挑战副本！");
                }
            }
            else
            {
                JZLog.LogError("Team dungeon can not get cfg data!!!");
                Debug.LogError("Team dungeon can not get cfg data!!!");
            }

            ManagerTemplate<UIManager>.instance.CloseUIPanel(ResConfig.COMMON_TIP_PANEL);
            ManagerTemplate<PartyManager>.instance.CancelFullMenberCd();
        };
        // Cancel quits the team at once. It shows the removal notice one tick later, after the
        // current prompt is gone, and cancels the auto-quit countdown so it cannot send a second
        // quit.
        panel.OnClickCanel = delegate()
        {
            //请出队伍
            var req = new PlayerQuitTeamReq();
            ProtocolManager.instance.SendMessage((int)ProtocolConfig.ServerMsgId.PlayerQuitTeamReq, req);
            DelayCallManager.Instance().AddDelay(msgArg =>
            {

                var panelGoQuit = ManagerTemplate<UIManager>.instance.ShowUIPanel(ResConfig.COMMON_TIP_PANEL, true);
                var panelQuit = panelGoQuit.GetComponent<TipPanel>();
                var tipsQuit = string.Format("由于你未选择进入[fff072]{0}[-]，已被请出队伍", ManagerTemplate<DungeonsManager>.instance.GetTeamDungeonNameById(dungeonId));
                panelQuit.SetTips(tipsQuit);
                panelQuit.OnClickedOK = () => { ManagerTemplate<UIManager>.instance.CloseUIPanel(ResConfig.COMMON_TIP_PANEL); };
            }, null, 1, true, false, true);

            ManagerTemplate<PartyManager>.instance.CancelFullMenberCd();
        };
    }
    #endregion
    /// <summary>
    /// Replaces stored entries with the updated ones. An id that is not in the list is not added,
    /// but the join tip is still shown for it.
    /// </summary>
    private void UpdateTeamMember(PlayerTeamMembersResp info)
    {
        if (info == null || info.members == null || info.members.Length == 0)
        {
            return;
        }

        int len = info.members.Length;
        for (int i = 0; i < len; ++i)
        {
            PlayerTeamMemberInfo tmInfo = info.members[i];
            if (!MemberListChange(tmInfo, ListChangeType.Update))
            {
                TipsManager.ShowTip((int)TipsManager.TipType.PartyTeamIsOK, tmInfo.name);
            }

        }
    }

    /// <summary>
    /// Handles members who left. If the player's own id is in the message, the player has left: the
    /// whole list is cleared and the rest of the message is skipped.
    /// </summary>
    private void RemoveTeamMember(PlayerTeamMembersResp info)
    {
        if (info == null || info.members == null || info.members.Length == 0)
        {
            return;
        }

        if (mListMember.Count == 0)
        {
            return;
        }

        // The leader is read before any removal so the kick tip can still name them after the list
        // has been cleared.
        PlayerTeamMemberInfo leaderInfo = GetLeaderInfo();
        int len = info.members.Length;
        long my_id = PlayerManager.me.id;
        for (int i = 0; i < len; ++i)
        {
            PlayerTeamMemberInfo tmInfo = info.members[i];
            if (tmInfo.id == my_id)
            {
                // 离开队伍 更改召集状态
                EventManager.instance.DispatchEvent(EventManager.instance, Global.UPDATE_BTN_CALL_STATUS, false);
                // Runs before Clear because it walks mListMember to refresh each member's view.
                UpdateTeamMemberViewInfo();
                mListMember.Clear();
                TipsManager.ShowTip((int)TipsManager.TipType.PartyInfoKickTeam, leaderInfo != null ? leaderInfo.name : string.Empty);
                break;
            }
            else
            {
                // The leave tip appears only for members who were actually in the list.
                if (MemberListChange(tmInfo, ListChangeType.Remove))
                {
                    TipsManager.ShowOTTip("PARTY_LEAVE1", tmInfo.name);
                }
            }
        }
    }

    #region 协议处理函数
    /// <summary>
    /// Entry point for member-list messages, chosen by the message's way field. An unknown way
    /// changes nothing, but PARTY_INFO_UDPATE is still dispatched.
    /// </summary>
    public void OnGetMemberInfo(params object[] args)
    {
        var result = (int)args[0];
        if (result == (int)MessageErrorCodes.ReturnSuccess)
        {
            var resp = args[1] as PlayerTeamMembersResp;
            switch (resp.way)
            {
                case (int)PlayerTeamMembersResp.WayType.Way_Init:
                    InitTeamMemberList(resp);
                    break;
                case (int)PlayerTeamMembersResp.WayType.Way_Add:
                    AddTeamMember(resp);
                    break;
                case (int)PlayerTeamMembersResp.WayType.Way_Update:
                    UpdateTeamMember(resp);
                    break;
                case (int)PlayerTeamMembersResp.WayType.Way_Remove:
                    RemoveTeamMember(resp);
                    break;
            }

            PartyInfoUpdate();
        }
    }

    /// <summary>
    /// Only logs a success; the team state itself arrives in the team info and member messages.
    /// </summary>
    private void OnCreateTeamResp(params object[] args)
    {
        var result = (int)args[0];
        if (result == (int)MessageErrorCodes.ReturnSuccess)
        {
            var resp = args[1] as PlayerCreateTeamResp;
            if (resp.result == 0)
            {
                JZLog.Log("Create team success!!");
            }
        }
    }

    /// <summary>
    /// Stores the new team reply. Before storing it, the old and new replies are compared to detect
    /// a changed dungeon target or a changed team.
    /// </summary>
    private void OnGetTeamInfo(params object[] args)
    {
        var result = (int)args[0];
        if (result == (int)MessageErrorCodes.ReturnSuccess)
        {
            var resp = args[1] as PlayerTeamInfoResp;
            // A new dungeon target other than None restarts the challenge cooldown. The target
            // event is sent on any change, including a change back to None.
            if (mTeamInfoResp == null || mTeamInfoResp != null && mTeamInfoResp.dungeon != resp.dungeon)
            {
                if (resp.dungeon != (int)DungeonsManager.PartyTarget.None)
                {
                    DelayCallManager.Instance().RemoveDelay(DungeonChallegeCdUpdate);
                    // The timer is removed before it is added, so a second target change restarts
                    // the countdown instead of running two timers.
                    DelayCallManager.Instance().AddDelay(DungeonChallegeCdUpdate, null, TimeSpan, true, false, true);
                    DungeonChallegeCd = 5;
                }


                EventManager.instance.DispatchEvent(ManagerTemplate<PartyManager>.instance, Global.UPDATE_PARTY_DUNGEON_TARGET);
            }


            // True when there was no earlier reply at all, or when the team id changed to a
            // non-zero value. The panel opens one tick later, and only if the SetOpenPanelFlag
            // window is still open.
            if (mTeamInfoResp == null || mTeamInfoResp != null && mTeamInfoResp.team_id != resp.team_id && resp.team_id != 0)
            {
                if (_canShowPartyPanel)
                {
                    DelayCallManager.Instance().AddDelay((object msgArg) =>
                        {
                            ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Party/PartyPanel", true);
                        }, null, 1, true, false, true);
                }
            }

            mTeamInfoResp = resp;
            if (mTeamInfoResp == null)
            {
                mListMember.Clear();
                EventManager.instance.DispatchEvent(EventManager.instance, Global.UPDATE_BTN_CALL_STATUS, false);
                JZLog.LogError("Server can not send a null PlayerTeamInfoResp , clean member list!!!");
            }
            else
            {
                // The call button's state follows activity_state, which is on only when it equals
                // 1.
                EventManager.instance.DispatchEvent(EventManager.instance, Global.UPDATE_BTN_CALL_STATUS, mTeamInfoResp.activity_state == 1);
            }
        }
    }

    /// <summary>
    /// Counts DungeonChallegeCd down once per TimeSpan tick. Starting from 5 it takes the values 4,
    /// 3, 2, 1 and 0 while the timer continues, then reaches -1, is reset to 0 and the timer exits.
    /// </summary>
    private DelayCallManager.Repeat DungeonChallegeCdUpdate(object msgArg)
    {
        ManagerTemplate<PartyManager>.instance.DungeonChallegeCd--;
        if (ManagerTemplate<PartyManager>.instance.DungeonChallegeCd < 0)
        {
            DungeonChallegeCd = 0;
            return DelayCallManager.Repeat.Exit;
        }

        return DelayCallManager.Repeat.Continue;
    }

    private void OnGetDungeonTeamInfo(params object[] args)
    {
        var result = (int)args[0];
        if (result != (int)MessageErrorCodes.ReturnSuccess)
        {
            return;
        }

        var resp = args[1] as DungeonTeamInfoResp;
        // The reply's teams are copied into a new list and replace any earlier list for the same
        // index.
        _teamInfoWithDungeon[resp.index] = new List<TeamInfo>(resp.teams);
        EventManager.instance.DispatchEvent(ManagerTemplate<PartyManager>.instance, Global.UPDATE_SELECT_DUNGEON_TEAM_INFO);
    }

    /// <summary>
    /// Replaces the whole cached nearby-player list with the new reply, then notifies the invite
    /// view.
    /// </summary>
    private void OnGetNearbyPlayerInfo(params object[] args)
    {
        var result = (int)args[0];
        if (result != (int)MessageErrorCodes.ReturnSuccess)
        {
            return;
        }

        var resp = args[1] as NearbyPlayerResp;
        _nearbyPlayers.Clear();
        _nearbyPlayers.AddRange(resp.players);
        EventManager.instance.DispatchEvent(ManagerTemplate<PartyManager>.instance, Global.UPDATE_INVITE_PLAYER_INFO);
    }

    private void OnKickMemberResp(params object[] args)
    {
        var result = (int)args[0];
        if (result == (int)MessageErrorCodes.ReturnSuccess)
        {
            var resp = args[1] as PlayerKickTeamResp;
            if (resp == null)
            {
                return;
            }

            // The kicked id is looked up first; an id that is not in the list is logged and
            // nothing is dispatched.
            var member = GetMemberByID(resp.be_kick_id);
            if (member == null)
            {
                JZLog.LogError("Can not find kiick member info !!");
                return;
            }

            MemberListChange(member, ListChangeType.Remove);
            PartyInfoUpdate();
        }
    }

    /// <summary>
    /// Moves the leader flag within the local member objects and updates this player's own
    /// team_pos, so IsMeLeader agrees with the member list afterwards. A failed reply is sent to
    /// the error log.
    /// </summary>
    private void OnLeaderChangeResp(params object[] args)
    {
        var result = (int)args[0];
        if (result == (int)MessageErrorCodes.ReturnSuccess)
        {
            var resp = args[1] as PlayerAppointTeamerResp;
            //原队长
            var oldLeader = GetLeaderInfo();
            //新队长
            var newLeader = GetMemberByID(resp.teamer_id);
            //更改数据
            if (oldLeader != null)
            {
                // The old leader is demoted even when the new leader cannot be found, which can
                // leave the team with no Leader entry.
                oldLeader.position = (int)MemberType.Member;
            }

            if (newLeader == null)
            {
                JZLog.LogError("Can not find New leader == " + resp.teamer_id);
            }
            else
            {
                newLeader.position = (int)MemberType.Leader;
            }

            if (mTeamInfoResp != null)
            {
                // team_pos is a byte in the reply, so the enum value is cast: Leader becomes 1 and
                // Member becomes 2.
                mTeamInfoResp.team_pos = (byte)(resp.teamer_id == PlayerManager.me.id ? (int)MemberType.Leader : (int)MemberType.Member);
            }
            PartyInfoUpdate();
        }
        else
        {
            ErrorLogManager.instance.SendErrorLog("Error: Leader Change Resp Fail");
        }
    }

    /// <summary>
    /// Only logs the leader's name; the membership itself arrives through the member messages.
    /// </summary>
    private void OnRandomJoinResp(params object[] args)
    {
        var result = (int)args[0];
        if (result == (int)MessageErrorCodes.ReturnSuccess)
        {
            var resp = args[1] as PlayerRandomJoinResp;
            JZLog.Log("You have join team leader name [" + resp.teamer + "]");
        }
    }

    /// <summary>
    /// Keeps one appearance entry per id: an older entry with the same id is removed and the new
    /// reply is appended at the end. No event is dispatched.
    /// </summary>
    private void OnGetMemberImage(params object[] args)
    {
        var result = (int)args[0];
        if (result == (int)MessageErrorCodes.ReturnSuccess)
        {
            var resp = args[1] as PlayerImageQueryResp;
            int len = mListMemberOutLook.Count;
            for (int i = 0; i < len; ++i)
            {
                var data = mListMemberOutLook[i];
                if (data.id == resp.id)
                {
                    mListMemberOutLook.RemoveAt(i);
                    break;
                }
            }
            mListMemberOutLook.Add(resp);
        }
    }

    /// <summary>
    /// Replies that arrive while the player is not in a party are dropped. Otherwise each reply
    /// replaces any entry with the same player id and is appended at the end.
    /// </summary>
    private void OnGetOtherPlayerAllInfoResp(params object[] args)
    {
        if (!IsInParty())
        {
            return;
        }

        int result = (int)args[0];
        if (result == ((int)ProtocolConfig.ErrorCode.ReturnSuccess))
        {
            PlayerGetOtherPlayerInfoResp resp = args[1] as PlayerGetOtherPlayerInfoResp;
            int len = mListOtherMeberInfo.Count;
            for (int i = 0; i < len; ++i)
            {
                var data = mListOtherMeberInfo[i];
                if (data.player_info.id == resp.player_info.id)
                {
                    mListOtherMeberInfo.RemoveAt(i);
                    break;
                }
            }

            mListOtherMeberInfo.Add(resp);
            EventManager.instance.DispatchEvent(ManagerTemplate<PartyManager>.instance, Global.PARTY_MEMBER_INFO_UPDATE);
        }
    }

    /// <summary>
    /// Stores the reply as it is and notifies listeners; the latest reply always wins.
    /// </summary>
    private void OnGetNearPlayerListResp(params object[] args)
    {
        int result = (int)args[0];
        if (result == ((int)ProtocolConfig.ErrorCode.ReturnSuccess))
        {
            NearbyPlayerTeamInfoResp resp = args[1] as NearbyPlayerTeamInfoResp;
            mNearPlayerInfoResp = resp;
            EventManager.instance.DispatchEvent(ManagerTemplate<PartyManager>.instance, Global.PARTY_NEAR_PLAYER_LIST_UPDATE);
        }
    }

    /// <summary>
    /// Stores the latest scene-position reply and notifies listeners, the same way as the
    /// nearby-team reply above.
    /// </summary>
    private void OnGetNearPlayerSencePositionResp(params object[] args)
    {
        int result = (int)args[0];
        if (result == (int)MessageErrorCodes.ReturnSuccess)
        {
            PlayerScenePositionResp resp = args[1] as PlayerScenePositionResp;
            mPlayerSencePositionResp = resp;
            EventManager.instance.DispatchEvent(ManagerTemplate<PartyManager>.instance, Global.PARTY_NEAR_PLAYER_SENCE_POSITION_UPDATE);
        }
    }

    /// <summary>
    /// Changes hp on the stored member object itself and passes that object with the event; updates
    /// for ids not in the list are ignored.
    /// </summary>
    private void OnGetMemberHp(params object[] args)
    {
        var result = (int)args[0];
        if (result == (int)MessageErrorCodes.ReturnSuccess)
        {
            var resp = args[1] as PlayerTeamMemberHpUpdateResp;
            if (resp == null)
            {
                return;
            }

            var targetInfo = GetMemberByID(resp.id);
            if (targetInfo == null)
            {
                return;
            }

            targetInfo.hp = resp.hp;
            EventManager.instance.DispatchEvent(ManagerTemplate<PartyManager>.instance, Global.PARTY_MEMBER_HP_UDPATE, targetInfo);
        }
    }

    /// <summary>
    /// Updates the stored coordinates without dispatching an event; GoToLeader reads them when it
    /// moves to the leader.
    /// </summary>
    private void OnGetMemberPos(params object[] args)
    {
        var result = (int)args[0];
        if (result == (int)MessageErrorCodes.ReturnSuccess)
        {
            if (mListMember != null)
            {
                var resp = args[1] as PlayerTeamMemberPosUpdateResp;
                var targetInfo = GetMemberByID(resp.id);
                if (targetInfo == null)
                {
                    return;
                }
                targetInfo.x = resp.x;
                targetInfo.y = resp.y;
            }
        }
    }

    /// <summary>
    /// Shows the convene prompt for the scene and coordinates in the message. The reply is kept in
    /// teamConveneResp until CleanTeamMemberInfo runs.
    /// </summary>
    private void OnGetTeamConvene(params object[] args)
    {
        var result = (int)args[0];
        if (result == (int)MessageErrorCodes.ReturnSuccess)
        {
            teamConveneResp = args[1] as TeamConveneResp;

            if (teamConveneResp == null)
            {
                return;
            }

            var cfg = ManagerTemplate<MapSceneManager>.instance.getMapInfo(teamConveneResp.scene_id);
            var tipStr = "队长对你进行召集，是否前往\n" + cfg.sceneName + "（" + teamConveneResp.x + "，" + teamConveneResp.y + "）";
            var panelGo = ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/ChangeSecenePanel/ChangeSecenePanel", false);
            ChangeSecenePanel panel = panelGo.GetComponent<ChangeSecenePanel>();
            panel.SetInfo(string.Empty, string.Empty, tipStr, false);
            // Accepting runs GoToLeader, which uses the leader's stored member info, not the
            // coordinates in the convene message.
            panel.EnterDelegate = GoToLeader;
            panel.CancleDelegate = ReqTeamConvene;
            panelGo.SetActive(true);
        }
    }
    #endregion

    /// <summary>
    /// Refreshes the view of each member whose avatar is loaded in the current scene; members
    /// without an avatar or view are skipped.
    /// </summary>
    private void UpdateTeamMemberViewInfo()
    {
        int len = mListMember.Count;
        for (int i = 0; i < len; ++i)
        {
            var memberInfo = mListMember[i];
            var memberData = ManagerTemplate<MapSceneManager>.instance.getAvatarData(memberInfo.id);
            if (memberData == null || !memberData.PlayerView)
            {
                continue;
            }
            PlayerManager.me.team_id = 0;//脱队不改team_id playerview更新会出错
            memberData.PlayerView.UpdateViewInfo();
        }
    }

    /// <summary>
    /// Runs on every scene load. Without a valid team it clears the members and asks the server for
    /// team info. With a team it resumes a pending GoToLeader after a delay of 20, so the new scene
    /// can finish loading first.
    /// </summary>
    private void OnSeneEntered(params object[] args)
    {
        if (mTeamInfoResp == null
            || mTeamInfoResp.team_id == 0)
        {
            mListMember.Clear();
            ProtocolManager.instance.SendMessage((int)ProtocolConfig.ServerMsgId.PlayerTeamInfoReq, null);
        }
        else
        {
            if (mIsGoToLeader)
            {
                DelayCallManager.Instance().AddDelay(msg =>
            {
                GoToLeader();
            }, null, 20, true, false, true);
            }
        }

        // 判断是否更改召集按钮状态
        if (ManagerTemplate<MapSceneManager>.instance.CanShowBtnCall())
        {
            IsInParty();
            // The call button is on only on maps that allow it and when activity_state is
            // non-zero; a missing team reply also turns it off.
            if (mTeamInfoResp == null || mTeamInfoResp.activity_state == 0)
            {
                EventManager.instance.DispatchEvent(EventManager.instance, Global.UPDATE_BTN_CALL_STATUS, false);
            }
            else
            {
                EventManager.instance.DispatchEvent(EventManager.instance, Global.UPDATE_BTN_CALL_STATUS, true);
            }
        }
        else
        {
            // 切场景不能使用按钮 直接隐藏
            EventManager.instance.DispatchEvent(EventManager.instance, Global.UPDATE_BTN_CALL_STATUS, false);
        }
    }

    /// <summary>
    /// The general event that views listen to for party changes; the member-list, kick and leader
    /// handlers send it after they change state.
    /// </summary>
    private void PartyInfoUpdate()
    {
        EventManager.instance.DispatchEvent(ManagerTemplate<PartyManager>.instance, Global.PARTY_INFO_UDPATE);
    }

    /// <summary>
    /// The checks run in order: having a party, being the leader, then at least one other member.
    /// Only when all pass is the 30-second throttle applied.
    /// </summary>
    public void ConveneTeamMember()
    {
        if (!IsInParty())
        {
            TipsManager.ShowTip("您没有队伍!");
            return;
        }

        if (!IsMeLeader())
        {
            TipsManager.ShowTip("您不是队长!");
            return;
        }

        if (GetListMember().Count < 2)
        {
            TipsManager.ShowTip("没有队员可以召集");
            return;
        }

        // For example, a convene at 100 s and another at 112 s: 112 - 100 = 12 is not over 30, so
        // the tip shows Mathf.RoundToInt(30 - 12) = 18 seconds remaining.
        var curTime = Time.realtimeSinceStartup;
        if (curTime - mTeamConveneTime > 30f)//协议暂定30秒间隔
        {
            mTeamConveneTime = curTime;
            ProtocolManager.instance.SendMessage((int)ProtocolConfig.ServerMsgId.TeamConveneReq, null);
            TipsManager.ShowTip((int)TipsManager.TipType.TipSendConvene);
        }
        else
        {
            TipsManager.ShowTip((int)TipsManager.TipType.TipCanNotSendCovene, Mathf.RoundToInt(30f - (curTime - mTeamConveneTime)).ToString());
        }
    }
    #endregion

    // 由于本地的数据不是和服务器的结构相同 而且协议的结构相同 所以封装成enum
    private enum ListChangeType
    {
        Add,
        Update,
        Remove,
    }

    /// <summary>
    /// The numbers are compared with the position and team_pos values sent by the server: None is
    /// 0, Leader is 1 and Member is 2.
    /// </summary>
    private enum MemberType
    {
        None = 0,
        Leader,
        Member,
    }

    #region Private Fields
    /// <summary>
    /// Interval passed to DelayCallManager for both the invite cooldown timer and the dungeon
    /// challenge cooldown timer.
    /// </summary>
    private const int TimeSpan = 30;

    #endregion  Private Fields

}
