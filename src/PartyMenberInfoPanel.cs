/*
 * Drives the team tab of the party window. It shows the team's target dungeon, the member list,
 * the member-count bonus and the leader's challenge countdown, and it turns button clicks into
 * network requests to create, leave, invite to and start a team dungeon. PartyPanel calls
 * FirstInit once to wire the handlers and keep a back-reference, then calls Init or UpdatePanel to
 * refresh from PartyManager. OnEnable subscribes to PartyManager events that refresh the target or
 * push chat lines, but only while the panel is active. Creating a team takes two steps: a click
 * opens the dungeon selector, and the chosen dungeon comes back through SetSelectDungeon, which
 * sends the create request.
 */
using UnityEngine;
using System.Collections.Generic;
using NetProtocol;
using PrireLin.Managers;
using PureMVC.Patterns;
using Config;

public class PartyMenberInfoPanel : MonoBehaviour
{
    private PartyPanel _partyPanel;
    private PartyPanel _UI{get{ return ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/Party/PartyPanel")as PartyPanel;}}

	public bool isInParty;
	public UIButton GuildInviteButton;
	public UIButton WorldInviteButton;
	public UIButton ChangeTargetButton;
	public UIButton ChallengeStartButton;
    public UILabel ChallengeStartLabel;
    public UILabel ChallegeCd;
    public UILabel WorldInviteCostLabel;
    public UISprite WorldInviteCostSprite;
    public PartyMenberMiniChatView MiniChatView;
    public UIButton CreateOrFindMenberButton;
    public UILabel CreateOrFindMenberLabel;
    public PlayerTeamMemberInfo selectMemberInfo = null;
    public UIToggle toggleCancelSelect;

    /// <summary>
    /// This must run before any click handler fires, because the change-target and create-party
    /// paths use the _partyPanel set here. The world invite cost label is filled once from config
    /// and is not refreshed by Init.
    /// </summary>
    public void FirstInit(PartyPanel partyPanel)
    {
        _partyPanel = partyPanel;

        Pool.GetComponent<UIEventListener>(CreateOrFindMenberButton).onClick = OnClickCreateOrFindMenberParty;
		Pool.GetComponent<UIEventListener>(GuildInviteButton).onClick = OnClickGuildInvite;
		Pool.GetComponent<UIEventListener>(WorldInviteButton).onClick = OnClickWorldInvite;
		Pool.GetComponent<UIEventListener>(ChangeTargetButton).onClick = OnClickChangeTarget;
		Pool.GetComponent<UIEventListener>(ChallengeStartButton).onClick = OnClickChallengeStart;
        MiniChatView.FirstInit();

        WorldInviteCostLabel.text = ConfigDataManage.getInstance().DataContant.teamWorldInviteCost.ToString();
	}

    /// <summary>
    /// Listeners are added and removed along with the active state, so target changes and team chat
    /// that arrive while the panel is hidden are not applied here.
    /// </summary>
    private void OnEnable()
    {
        EventManager.instance.AddEventListener(ManagerTemplate<PartyManager>.instance, "UPDATE_PARTY_DUNGEON_TARGET", OnPartyDungeonTargetChange);
        EventManager.instance.AddEventListener(ManagerTemplate<PartyManager>.instance, "UPDATE_PARTY_CHAT_INFO", OnGetPartyChatInfo);
    }

    private void OnDisable()
    {
        EventManager.instance.RemoveEventListener(ManagerTemplate<PartyManager>.instance, "UPDATE_PARTY_DUNGEON_TARGET", OnPartyDungeonTargetChange);
        EventManager.instance.RemoveEventListener(ManagerTemplate<PartyManager>.instance, "UPDATE_PARTY_CHAT_INFO", OnGetPartyChatInfo);
    }

    void OnPartyDungeonTargetChange(params object[] args)
    {
        InitPartyTargetDungeon();

        InitChallegeCdHint();
    }

    void OnGetPartyChatInfo(params object[] args)
    {
        // Anything other than a RespChatInfo in the first argument, including null, is ignored.
        var chatInfo = args[0] as RespChatInfo;
        if (chatInfo == null)
            return;

        MiniChatView.PushInfo(chatInfo);
    }

    /// <summary>
    /// Stores membership in isInParty, then refreshes the buttons, the target label and the
    /// countdown. The helpers query PartyManager themselves rather than reading this field.
    /// </summary>
    public void Init()
    {
        isInParty = ManagerTemplate<PartyManager>.instance.IsInParty();

        InitButtonInfo();

        InitPartyTargetDungeon();

        InitChallegeCdHint();
    }
    /// <summary>
    /// Id of the team's target dungeon, where 0 means none. The change-target, start and
    /// create-team paths read it, so it must be current before they run.
    /// </summary>
    int _targetDungeonId = 0;
    void InitPartyTargetDungeon()
    {
        _targetDungeonId = ManagerTemplate<PartyManager>.instance.GetCurrentPartyTarget();
        var partyTargetDungeonName = ManagerTemplate<DungeonsManager>.instance.GetTeamDungeonNameById(_targetDungeonId);
        if (_targetDungeonId != 0)
        {
            var npcCfg = ManagerTemplate<DungeonsManager>.instance.getTeamBossCfg(_targetDungeonId);
            // When minLevel is 0 or less, innerLevel is shown with the 转 suffix, so innerLevel 3
            // gives "(3转)". Otherwise minLevel 45 gives "(Lv45)".
            partyTargetDungeonName += npcCfg.minLevel <= 0 ? "(" + npcCfg.innerLevel + "转)" : "(Lv" + npcCfg.minLevel + ")";
        }
        else
        {
            partyTargetDungeonName += string.Empty;
        }

        TargetDesc.text = partyTargetDungeonName;
    }

    void InitButtonInfo()
    {
        CreateOrFindMenberLabel.text = ManagerTemplate<PartyManager>.instance.IsInParty() ? "离开队伍" : "创建队伍";
        // Non-leaders see the reminder label, because for them the start button only asks the
        // leader to start (see OnClickChallengeStart).
        ChallengeStartLabel.text = ManagerTemplate<PartyManager>.instance.IsInParty() ? (ManagerTemplate<PartyManager>.instance.IsMeLeader() ? "开始" : "提醒") : "开始";
        if (PlayerManager.me.bind_gold >= ConfigDataManage.getInstance().DataContant.teamWorldInviteCost)
        {
            WorldInviteCostSprite.spriteName = "299993";
        }
        else
        {
            WorldInviteCostSprite.spriteName = "299992";
        }
    }

    /// <summary>
    /// Dispatches on the label text rather than on party state. InitButtonInfo only writes the
    /// leave-team or create-team text, and any text other than find-teammates or create-team falls
    /// through to quitting.
    /// </summary>
    void OnClickCreateOrFindMenberParty(GameObject go)
    {
        if (CreateOrFindMenberLabel.text == "寻找队友")
        {
            OnClickbtnFindMenberParty();
        }
        else if (CreateOrFindMenberLabel.text == "创建队伍")
        {
            OnClickbtnCreateParty();
        }
        else
        {
            OnClickQuitParty();
        }
    }

    void OnClickQuitParty()
    {
        if (ManagerTemplate<PartyManager>.instance.IsInParty() == false)
            return;

        NetProtocol.PlayerQuitTeamReq info = new NetProtocol.PlayerQuitTeamReq();
        ProtocolManager.instance.SendMessage(CommandCode.PLAYER_QUIT_TEAM_REQ, info);
    }

    /// <summary>
    /// Shows the countdown only for a team leader with a positive DungeonChallegeCd. In every other
    /// case it blanks the label and writes 0 back to PartyManager.
    /// </summary>
    void InitChallegeCdHint()
    {
        if (ManagerTemplate<PartyManager>.instance.IsInParty() == false)
        {
            ChallegeCd.text = string.Empty;
            ManagerTemplate<PartyManager>.instance.DungeonChallegeCd = 0;
            return;
        }

        if (ManagerTemplate<PartyManager>.instance.IsMeLeader() == false)
        {
            ChallegeCd.text = string.Empty;
            ManagerTemplate<PartyManager>.instance.DungeonChallegeCd = 0;
            return;
        }

        if (ManagerTemplate<PartyManager>.instance.DungeonChallegeCd <= 0)
        {
            ChallegeCd.text = string.Empty;
            ManagerTemplate<PartyManager>.instance.DungeonChallegeCd = 0;
            return;
        }

        // Cancelling first stops repeated calls, such as from UpdatePanel and the target-change
        // event, from stacking two 0.5 s schedules.
        CancelInvoke("UpdateChallegeCd");
        InvokeRepeating("UpdateChallegeCd", 0, 0.5f);
        _isInChallegeCd = true;
    }

    /// <summary>
    /// Runs every 0.5 s and displays PartyManager's current value, so 12 shows as 挑战开启时间:12秒. Once
    /// the value is 0 or below, it stops the schedule and clears _isInChallegeCd.
    /// </summary>
    void UpdateChallegeCd()
    {
        ChallegeCd.text = ("挑战开启时间:") + ManagerTemplate<PartyManager>.instance.DungeonChallegeCd + ("秒");
        if (ManagerTemplate<PartyManager>.instance.DungeonChallegeCd <= 0)
        {
            ChallegeCd.text = string.Empty;
            CancelInvoke("UpdateChallegeCd");
            _isInChallegeCd = false;
        }
    }

    /// <summary>
    /// True while the countdown schedule runs; OnClickChallengeStart refuses to start while it is
    /// set.
    /// </summary>
    bool _isInChallegeCd = false;

	/// <summary>
	/// Outside a team this starts the create flow instead, and members who are not the leader only
	/// get tip 3568.
	/// </summary>
	void OnClickChangeTarget(GameObject go)
	{
        if (ManagerTemplate<PartyManager>.instance.IsInParty() == false)
        {
            OnClickbtnCreateParty();
            return;
        }

        if (ManagerTemplate<PartyManager>.instance.IsMeLeader() == false)
        {
            TipsManager.ShowTip(3568);
            return;
        }

        _partyPanel.ShowSelectDungeonPanel(_targetDungeonId);
	}

	/// <summary>
	/// Checks run in order: membership, leadership, currency, cooldown key 10, then a non-zero
	/// dungeon in the team info. The first failure shows a tip and stops. Currency blocks only when
	/// both bind_gold and gold are below the configured cost.
	/// </summary>
	void OnClickWorldInvite(GameObject go)
	{
		if(ManagerTemplate<PartyManager>.instance.IsInParty()==false)
		{
            TipsManager.ShowTip(("请先加入或创建队伍"));
			return;
		}
		if(ManagerTemplate<PartyManager>.instance.IsMeLeader()==false)
		{
            TipsManager.ShowTip(("只有队长可以发送邀请"));
			return;
		}

        if (PlayerManager.me.bind_gold < ConfigDataManage.getInstance().DataContant.teamWorldInviteCost && PlayerManager.me.gold < ConfigDataManage.getInstance().DataContant.teamWorldInviteCost)
        {
            TipsManager.ShowTip(("钻石不足"));
            return;
        }

        if (ManagerTemplate<PartyManager>.instance.GetInviteCdById(10L) > 0)
        {
            TipsManager.ShowTip(4429, ManagerTemplate<PartyManager>.instance.GetInviteCdById(10L).ToString());
			return;
		}

		if(ManagerTemplate<PartyManager>.instance.GetTeamInfoResp().dungeon == 0)
		{
            TipsManager.ShowTip(5707);
			return;
		}

        // Type 2 marks the world request, while the guild request uses type 1. The cooldown under
        // key 10 is then started with 10, so later clicks are refused while GetInviteCdById(10)
        // stays positive.
        ProtocolManager.instance.SendMessage(CommandCode.DUNGEON_TEAM_INVITE_REQ, new DungeonTeamInviteReq() { type = 2 });
        TipsManager.ShowTip(("已向世界玩家发起邀请！"));
        ManagerTemplate<PartyManager>.instance.AddCd(10L, 10);
        Facade.Instance.SendNotification("CHAT_TEAM", SendChatMSG.ChatType.none);
	}

	/// <summary>
	/// Follows the same sequence as the world invite but has no currency check, and uses type 1,
	/// cooldown key 11 and the guild chat type.
	/// </summary>
	void OnClickGuildInvite(GameObject go)
	{
		if(ManagerTemplate<PartyManager>.instance.IsInParty()==false)
		{
            TipsManager.ShowTip(("请先加入或创建队伍"));
			return;
		}
		if(ManagerTemplate<PartyManager>.instance.IsMeLeader()==false)
		{
            TipsManager.ShowTip(("只有队长可以发送邀请"));
			return;
		}

		if(ManagerTemplate<PartyManager>.instance.GetInviteCdById(11L) > 0)
		{
            TipsManager.ShowTip(4429, ManagerTemplate<PartyManager>.instance.GetInviteCdById(11L).ToString());
			return;
		}

		if(ManagerTemplate<PartyManager>.instance.GetTeamInfoResp().dungeon == 0)
		{
            TipsManager.ShowTip(5707);
			return;
		}

        var req = new DungeonTeamInviteReq() { type = 1 };
        ProtocolManager.instance.SendMessage(CommandCode.DUNGEON_TEAM_INVITE_REQ, req);
        TipsManager.ShowTip(("已向公会玩家发起邀请！"));
        ManagerTemplate<PartyManager>.instance.AddCd(11L, 10);
		Facade.Instance.SendNotification("CHAT_TEAM", SendChatMSG.ChatType.Guild);
	}

	/// <summary>
	/// Leaders start the dungeon directly; other members can only ask the leader to start, at most
	/// once per 10 s.
	/// </summary>
	void OnClickChallengeStart(GameObject go)
	{
		if(ManagerTemplate<PartyManager>.instance.IsInParty() == false)
		{
            TipsManager.ShowTip(("请先创建队伍！"));
			return;
		}

		if(ManagerTemplate<PartyManager>.instance.IsMeLeader() == false)
		{
            // Within the 10 s window after a request, only the tip is shown. The first click also
            // sends DUNGEON_TEAM_REQUEST_START_REQ and schedules ResetStartState to reopen the
            // window.
            if (_alreadyClickStart == true)
                TipsManager.ShowTip(5702);
            else
            {
			    TipsManager.ShowTip(5702);
				ProtocolManager.instance.SendMessage(CommandCode.DUNGEON_TEAM_REQUEST_START_REQ, new DungeonTeamRequestStartReq());
                _alreadyClickStart = true;
			    Invoke("ResetStartState", 10);
            }
			return;
		}

		if(_targetDungeonId == 0)
		{
            TipsManager.ShowTip(5707);
            return;
		}

        var teamBossCfg = ManagerTemplate<DungeonsManager>.instance.GetTeamDungeonInfoById(_targetDungeonId);
        if (teamBossCfg == null)
        {
            JZLog.LogError("Team dungeon can not get cfg data!!!", string.Empty);
            return;
        }

		if(teamBossCfg.minLevel > PlayerManager.me.lv)
		{
            TipsManager.ShowTip("您的等级不足，无法挑战此副本！");
            return;
		}

        if (_isInChallegeCd)
        {
            TipsManager.ShowTip(5706, ManagerTemplate<PartyManager>.instance.DungeonChallegeCd.ToString());
            return;
        }

        // The current map's enterTeamDungeon flag must be non-zero before a start is sent.
        var entryfuben = ManagerTemplate<MapSceneManager>.instance.getMapInfo(MapSceneManager.curMapID);
        if (entryfuben.enterTeamDungeon == 0)
        {
            TipsManager.ShowTip(("当前场景无法进入组队副本"));
            return;
        }

		ProtocolManager.instance.SendMessage(CommandCode.DUNGEON_TEAM_START_REQ, new DungeonTeamStartReq());
        ManagerTemplate<TaskManager>.instance.ActiveTaskID = 0;
	}

    bool _alreadyClickStart = false;

    void ResetStartState()
    {
        _alreadyClickStart = false;
    }

    public UILabel TargetDesc;

	/// <summary>
	/// Only opens the selector focused on id 0 and sets the creation flag. The create request is
	/// sent later by SetSelectDungeon once a dungeon is chosen.
	/// </summary>
	void OnClickbtnCreateParty()
	{
        _partyPanel.ShowSelectDungeonPanel(0);

        _creatingParty = true;
	}
	public bool _creatingParty = false;

    /// <summary>
    /// When function 30 is owned, sends the create request with _targetDungeonId. Otherwise it
    /// shows that function's open hint, or nothing when no config entry exists.
    /// </summary>
    void SendCreateTeamMessage()
    {
        if (ManagerTemplate<PlayerManager>.instance.CheckOwnFunction(30))
        {
            PlayerCreateTeamReq info = new PlayerCreateTeamReq();
            info.dungeon = _targetDungeonId;
            ProtocolManager.instance.SendMessage(CommandCode.PLAYER_CREATE_TEAM_REQ, info);
        }
        else
        {
            var funcCfg = ManagerTemplate<UIManager>.instance.GetFuncCfgWithOpenIndex(30);
            if (funcCfg != null)
            {
                TipsManager.ShowTip(funcCfg.openHint);
            }
        }
    }

	void OnClickbtnFindMenberParty()
	{
		ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Party/PartyInvitePanel");
	}

	/// <summary>
	/// Wraps the id in a PlayerScenePositionReq and passes it to the PartyCommand notification with
	/// the PARTY_NEAR_PLAYER_SENCE_POSITION type.
	/// </summary>
	public void GetSencePositionReq(long playerId)
	{
        PlayerScenePositionReq req = new PlayerScenePositionReq();
        req.player_id = playerId;
		Facade.Instance.SendNotification(PartyCommand.NAME,req,"PARTY_NEAR_PLAYER_SENCE_POSITION");
	}

    long mCurPlayerId;
    int mCurNumPlayer;
    TeamMemberInfo mInfo;
    public MemberList memberlist;
    

    /// <summary>
    /// The bonus text depends on member count: a null list or 0 or 1 members give +0%, 2 give +10%
    /// and 3 give +20%. After the list is refreshed or cleared, the buttons, countdown and target
    /// label are rebuilt and the player's own scene position is requested.
    /// </summary>
    public void UpdatePanel(bool isInParty, List<PlayerTeamMemberInfo> _memberInfo)
    {
		List<PlayerTeamMemberInfo> list = _memberInfo;
        toggleCancelSelect.value = true;
        if (list != null)
        {
            switch (list.Count)
            {
                case 0:
                    txtDesc.text = "+0%";
                    break;
                case 1:
                    txtDesc.text = "+0%";
                    break;
                case 2:
                    txtDesc.text = "+10%";
                    break;
                case 3:
                    txtDesc.text = "+20%";
                    break;
            }
        }
        else
        {
            txtDesc.text = "+0%";  
        }
        if (isInParty)
        {
            memberlist.RefreshMemberList(list);
        }
        else
        {
            memberlist.ClearPartyInfo();
        }

        InitButtonInfo();
        InitChallegeCdHint();
        InitPartyTargetDungeon();
		GetSencePositionReq(PlayerManager.me.id);
    }

    public UILabel txtDesc;

    /// <summary>
    /// Stores the clicked member and requests both its scene position and its player details.
    /// </summary>
    public void clickPlayer(TeamMemberInfo player)
    {
        mInfo = player;

        mCurPlayerId = player.id;
        GetSencePositionReq(player.id);
        ManagerTemplate<PlayerManager>.instance.ReqOtherPlayerInfo(player.id);
    }

    // 近距离玩家场景位置
    private PlayerScenePositionInfo current_position_info;

    /// <summary>
    /// PartyPanel calls this after a selection. A leader who picks a different dungeon sends a
    /// change request before _targetDungeonId is overwritten, because the comparison needs the old
    /// id. The id must also be stored before SendCreateTeamMessage runs, since that method reads
    /// it.
    /// </summary>
    public void SetSelectDungeon(string dungeonName, int dungeonId)
    {
        gameObject.SetActive(true);

        TargetDesc.text = dungeonName + (dungeonId == 0 ? string.Empty : "(Lv" + ManagerTemplate<DungeonsManager>.instance.getTeamBossCfg(dungeonId).minLevel + ")");

        if (ManagerTemplate<PartyManager>.instance.IsMeLeader() && _targetDungeonId != dungeonId)
        {
            DungeonTeamChangeDungeonReq req = new DungeonTeamChangeDungeonReq();
            req.dungeon = dungeonId;
            ProtocolManager.instance.SendMessage(CommandCode.DUNGEON_TEAM_CHANGE_DUNGEON_REQ, req);
        }

		_targetDungeonId = dungeonId;

        // Creation runs when the create flow set _creatingParty, or whenever the player has no
        // team, so choosing a dungeon outside a team always tries to create one.
        if (_creatingParty || ManagerTemplate<PartyManager>.instance.IsInParty() == false)
        {
            SendCreateTeamMessage();
            _creatingParty = false;
        }
    }
}
