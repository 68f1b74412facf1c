/*
 * Runs the HUD panel shown inside dungeons and activity scenes. A scene-type name passed to
 * _FunPanel picks which widgets, exit text and info-view mode are shown, and the current map's
 * sceneType picks an optional per-map sub-view. Update rewrites the ScrollInfoView lines every
 * frame from the DungeonsManager responses that match the scene type. The quit button opens
 * nQuitPanel, whose buttons either close it or call TryEnterTown to leave. ShowEndPlane and
 * TryEnterTwice both read DungeonsManager.nStateTimeResp; TryEnterTwice and _OnDisable clear it.
 * The static instance is set in _Awake and cleared in _OnDestroy.
 */
using System;
using System.Collections.Generic;
using NetProtocol;
using UnityEngine;
using PureMVC.Patterns;
using PrireLin.Managers;
using Config;

/// <summary>
/// Each _FunPanel call reapplies the scene-specific setup, so mSceneType and mCurMapType hold the
/// values from the last call until _OnDisable resets mCurMapType to 0.
/// </summary>
public class DungeonScenePlane : Panel
{
	/// <summary>
	/// The member names are the strings _FunPanel accepts. _Awake maps the integer values 0 through
	/// 19 to their names, so that loop bound must follow any change to this list.
	/// </summary>
	public enum SceneType
	{
		None = 0,
		Dungeon,
		DungeonBoss,
		MonsterAttackCity,
		WordBoss,
		GongCheng,
		MoltenIronFortActivityNotOpen,
		GoldMan,
		KingPK,
		GuildBoss,
		BossHome,
		QiYuDungeon,
		TeamBoss,
		Nuggest,
		ChongLou,
		Arena,
        UndergroundPalace,
        VIPDungeon,
        PersonalDungeon,
		Max,
	}

	/// <summary>
	/// These values are compared with the current map info's sceneType. They are a different
	/// numbering from SceneType.
	/// </summary>
	private const int MapTypeMonsterAttackCity = 4;
	private const int MapTypeActivityDungeon = 7;
	private const int MapTypeWorldBoss = 9;
	private const int MapTypeBossDungeon = 1001;
	private const int MapTypeMainLineDungeon = 1002;
	private const int MapTypeFloorDungeon = 1003;
	private const int MapTypeGuildNugget = 1004;
	private const int MapTypeTeamDungeon = 1501;
	private const int MapTypeEncounter = 1999;

	/// <summary>
	/// Confirmation text on the quit panel. SelectPanelFrame sets the default text and
	/// SelectShowMode, which runs after it, overrides it for the town activity scenes and KingPK.
	/// </summary>
	public UILabel eixtInfo;

	public UILabel nSceneName;

	public GameObject nLeaveBt;
	/// <summary>
	/// 退出副本的GO
	/// </summary>
	public GameObject nQuitPanel;

	/// <summary>
	/// 地图
	/// </summary>
	public GameObject nOpenMapObj;

    public GameObject SpritMovieObj;

	/// <summary>
	/// Visibility is set by SelectPanelFrame, then SelectShowMode, and per frame by Update for
	/// MonsterAttackCity and BossHome. _Init and _OnDisable hide it.
	/// </summary>
	public GameObject nShowTime;

	private UIButton _QuitButton;
    private UIButton _btnMonsterList;
    private UIButton _btnOneDiscount;

	/// <summary>
	/// Tween on the QuitBT child. It plays according to the right-menu state, both after the
	/// delayed call in _FirstInit and in RightMenuStateChange.
	/// </summary>
	private TweenPosition _quitPlayTween;

	public WorldBossRank nWorldBossRank;

	public EndComputPlane nEndCoputePlane;

	/// <summary>
	/// GetScrollInfoView casts nCloneTimeBoCi's instance to ScrollInfoView. nSceneBase holds the
	/// per-map sub-view that CreateSceneBase loads.
	/// </summary>
	public ClonePrefab nCloneTimeBoCi;
	public ClonePrefab nSceneBase;

	public List<UILabel> nSprItemNumLabEx = new List<UILabel>();
	public List<UISprite> nSprItemEx = new List<UISprite>();

	/// <summary>
	/// Read only in TryEnterTown's default branch. The value "KINGOFPK" there sends a leave
	/// notification, and the field is then cleared to empty.
	/// </summary>
	public string openFromKingOfPk = string.Empty;
	private List<CommonItemSlot> mCommonItemSlotList = new List<CommonItemSlot>();
	private int mDp = 10;

	private int mAllGuaiNum = 0;
	private int mCurGuaiNum = 0;

	/// <summary>
	/// Map type to sub-view prefab path, filled in _FirstInit. A map type with no entry gets no
	/// sub-view.
	/// </summary>
	private Dictionary<int, string> mSceneBasePlane = new Dictionary<int, string>();
	/// <summary>
	/// Stays Dungeon until _FunPanel resolves a valid name.
	/// </summary>
	private SceneType mSceneType = SceneType.Dungeon;
	private int mCurMapType = 0;

	/// <summary>
	/// Enum name to value, built once in _Awake and used to validate and convert _FunPanel's
	/// argument.
	/// </summary>
	private Dictionary<string, SceneType> mDicSceneType = new Dictionary<string, SceneType>();

	/// <summary>
	/// isShowBase records whether nSceneBase currently holds a sub-view. isSuccess changes only
	/// through SetIsSuccess.
	/// </summary>
	private bool isShowBase = false;
	private bool isSuccess  = false;

	/// <summary>
	/// One-shot flags for the KingPK tips in Update. Nothing in this class sets them back to false,
	/// so each tip appears at most once per panel instance.
	/// </summary>
	private bool fightStatus = false;
	private bool endStatus = false;

	/// <summary>
	/// Temporary copy of SpritMovieObj made by LoadScene. It is destroyed 2.5 s after creation, or
	/// in _OnDisable.
	/// </summary>
	private GameObject nClone;

	#region 静态部分

	/// <summary>
	/// Assigned in _Awake and set to null in _OnDestroy, so Instance() returns null outside that
	/// window.
	/// </summary>
	private static DungeonScenePlane gInstance;

	public static DungeonScenePlane Instance()
	{
		return gInstance;
	}
	
	#endregion

	#region 自定义业务方法
	/// <summary>
	/// Shows the result plane for a reward response. A response that arrives while the plane is
	/// already visible is logged and ignored. Otherwise the method closes the quit panel and picks
	/// up items when pick-up is key-driven. It then fills the plane: world boss always passes true
	/// as the second flag, team dungeon passes state == 2, and other maps show the plane only for
	/// state 2 or 3.
	/// </summary>
	public void ShowEndPlane(DungeonRewardResp dsp)
	{
		if (nEndCoputePlane.gameObject.activeInHierarchy)
		{
			DaltaVo.LogWarning("Server error!! , can not send data twice times , Robin Error!!");
			return;
		}
		OnQuitCancelBT();
		if (MapSceneManager.instance.CurPickUpType == ConfigGroup.PICK_UP_TYPE_KEY)
		{
			MapItemManager.instance.PickItems();
		}
            
        switch (mCurMapType)
        {
            case MapTypeWorldBoss:
                nEndCoputePlane.gameObject.SetActive(true);
                nEndCoputePlane.SetRewardInfo(dsp, true, true);
                break;   
            case MapTypeTeamDungeon:
                nEndCoputePlane.gameObject.SetActive(true);
                nEndCoputePlane.SetRewardInfo(dsp, DungeonsManager.instance.nStateTimeResp.state == 2 , true);
                break;
            
            default:

                // Other map types need the cached state response. If it is null, the method logs
                // and shows no plane, but the UI panel below is still closed.
                if (DungeonsManager.instance.nStateTimeResp != null)
                {
                    switch (DungeonsManager.instance.nStateTimeResp.state)
                    {
                        case 2://胜利
                            nEndCoputePlane.gameObject.SetActive(true);
                            nEndCoputePlane.SetRewardInfo(dsp, DungeonsManager.instance.nStateTimeResp.state == 2, true);
                            break;
                        case 3://失败
                            nEndCoputePlane.gameObject.SetActive(true);
                            nEndCoputePlane.SetRewardInfo(dsp, DungeonsManager.instance.nStateTimeResp.state == 2, true);
                            break;
                        default:
                            DaltaVo.LogError("未处理类型");
                            break;
                    }

                }
                else
                {
                    DaltaVo.LogError("副本时间信息为空");
                }
                break;
        }
		
		// Runs on every path except the early return for a duplicate response.
		ManagerTemplate<UIManager>.instance.CloseUIPanel();
	}

	/// <summary>
	/// Fills the rank list inside the scroll info view. SetGuildBossRankInfo uses this panel's own
	/// nWorldBossRank field instead, which is a separate object.
	/// </summary>
	public void SetWorldBoss()
	{
		GetScrollInfoView().nWorldBossRank.CreateItem();
	}

    public void SetKillRankInfo()
    {
        GetScrollInfoView().nkillRank.CreatePKKingKillRankInfo();
    }

    public void SetGuildBossRankInfo()
    {
        nWorldBossRank.CreateGuildBossRankInfo();
    }

    /// <summary>
    /// The response argument is not read. The method closes the quit panel and requests the team
    /// boss reward with selected = 0.
    /// </summary>
    public void SetTeamBossReslut(DungeonTeamBossOverResp resq)
    {
        OnQuitCancelBT();

        DungeonTeamBossRewardReq pDungeonTeamBossRewardReq = new DungeonTeamBossRewardReq();
        pDungeonTeamBossRewardReq.selected = 0;
        ProtocolManager.instance.SendMessage(NetProtocol.CommandCode.DUNGEON_TEAM_BOSS_REWARD_REQ, pDungeonTeamBossRewardReq);
    }

	/// <summary>
	/// The optional GameObject lets this serve as a click handler; the argument is ignored.
	/// </summary>
	public void ShowQuitPanel(GameObject go = null)
	{
		nQuitPanel.SetActive(true);
	}

	/// <summary>
	/// 进入本副本
	/// </summary>
	public void TryEnterTwice()
	{
        // Encounter maps only hide the end plane. Guild nugget maps send their own enter request
        // and return. Boss and main-line maps run checks that can stop with a tip, and main-line
        // can instead send a one-key clear. Every other path, floor dungeons included, sends
        // DUNGEONS_FLOOR_ENTER built from nStateTimeResp. It then closes the quit panel and resets
        // IsDungeonOver, the success flag and nStateTimeResp.
        if (mCurMapType == MapTypeEncounter)
        {
            nEndCoputePlane.gameObject.SetActive(false);
            return;
        }

        if (mCurMapType == MapTypeGuildNugget)
        {
            // When the current count equals or exceeds the maximum, no attempts remain.
            if (NuggetsPanel.GetChallengeCurTimes() >= NuggetsPanel.GetChallengeMaxTimes())
            {
                TipsManager.ShowTip("挑战次数不足");
                return;
            }
            // The nugget dungeon is picked by player level. A level with no configured entry logs
            // and stops before any request is sent.
            DungeonTemplate dt = DungeonsManager.instance.GetCurDungeonDataByLv(PlayerManager.me.lv, MapTypeGuildNugget);
            if (dt == null)
            {
                DaltaVo.LogError("Design , YOUR ERROR1!! You have not configure the dungeon mission data , player lv == " + PlayerManager.me.lv);
                return;
            }
            GuildManager.instance.SetNuggetDungeonEnterCfg(dt);
            DungeonEnterReq dmlr = new DungeonEnterReq();
            dmlr.dungeon_id = dt.dungeonId;
            dmlr.dungeon_layer = (short)dt.dungeonLayer;
            Facade.Instance.SendNotification(DungeonsCommand.NAME, dmlr, "DUNGEONS_FLOOR_ENTER");
            return;
        }
        else if (mCurMapType == MapTypeFloorDungeon)
        {
        }
        else if (mCurMapType == MapTypeBossDungeon)
        {
            if (ManagerTemplate<DungeonsManager>.instance.bossTimeResp == null
                || ManagerTemplate<DungeonsManager>.instance.mDt == null)
            {
                DaltaVo.LogError("Error Args!!!");
                return;
            }
            DungeonTemplate mDt = ManagerTemplate<DungeonsManager>.instance.mDt;
            DungeonBossTimesResp bossTimeResp = ManagerTemplate<DungeonsManager>.instance.bossTimeResp;
            int times = mDt.enterCount;

            // The manager's remaining-entries count decides first: zero or less shows a tip and
            // stops.
            if (ManagerTemplate<DungeonsManager>.instance.GetCurrentBossDungeonCanEnterTimes() <= 0)
            {
                TipsManager.ShowTip(226);
                return;
            }

            // The loop body runs once, ending in break or return. Because times equals
            // mDt.enterCount, leftFreeTimes works out to enterCountForFree clamped at 0. With
            // enterCountForFree 2 it is 2 and the cost check is skipped. With 0, the first
            // enterCost entry is checked against the item count.
            while (true)
            {
                int leftFreeTimes = (mDt.enterCountForFree - mDt.enterCount) + times;
                leftFreeTimes = leftFreeTimes <= 0 ? 0 : leftFreeTimes;
                if (leftFreeTimes <= 0)
                {
                    if (mDt.enterCost.Count > 0)
                    {
                        long type = mDt.enterCost[0].costType;
                        // Only the first cost entry is checked. An item count below costParam
                        // shows a tip and stops.
                        if (ManagerTemplate<ItemManager>.instance.SpecifyItemCount(type) < mDt.enterCost[0].costParam)
                        {
                            TipsManager.ShowTip(2252);
                            return;
                        }
                    }

                }

                break;
            }

            string info = string.Empty;
            // IsOpenDungeon fills info with the message shown when the entry conditions fail.
            if (!ManagerTemplate<DungeonsManager>.instance.IsOpenDungeon(
                ManagerTemplate<DungeonsManager>.instance.mDt.conds, out info))
            {
                TipsManager.ShowTip(info);
                return;
            }

        }
        else if (mCurMapType == MapTypeMainLineDungeon)
        {
            // nStateTimeResp is cleared at the end of each re-entry, so a repeated click before a
            // new state arrives stops here.
            if (ManagerTemplate<DungeonsManager>.instance.nStateTimeResp == null)
            {
                DaltaVo.LogError("You have click this button one more time !!!");
                return;
            }
            int layer = ManagerTemplate<DungeonsManager>.instance.nStateTimeResp.layer;
            int dungeonId = ManagerTemplate<DungeonsManager>.instance.nCurIdDungeon;

            // The layer template is found from the dungeon id held by the manager and the layer in
            // the state response.
            DungeonTemplate mNextTempLayer = ManagerTemplate<DungeonsManager>.instance.GetDungeonDataByLayer(dungeonId, layer);

            string fm = string.Empty;
            // A missing template skips the condition check and goes straight to the record lookup.
            if (mNextTempLayer != null &&
                !ManagerTemplate<DungeonsManager>.instance.IsOpenDungeon(mNextTempLayer.conds, out fm))
            {
                TipsManager.ShowTip(fm);
                return;
            }

            DungeonMainLineLayerResp changeResp = ManagerTemplate<DungeonsManager>.instance.GetMainLineLayerInfo(dungeonId, layer);
            if (changeResp != null)
            {
                int entryTimes = changeResp.times;
                // Stops when the recorded uses of the layer reach the template's enterCount. For
                // example, times 3 with enterCount 3 shows the tip.
                if (entryTimes >= mNextTempLayer.enterCount)
                {
                    TipsManager.ShowTip("次数不足");
                    return;
                }
            }


            // When GetMainLineLayerInfo has no layer record for this path, the one-key
            // clear check below is skipped.
            if (changeResp != null && changeResp.my_time != 0)
            {
                // A nonzero recorded clear time within oneKeyTime sends a one-key request for one
                // run and returns, skipping the normal enter request and the resets below. For
                // example, my_time 40 and oneKeyTime 60 give a one-key clear; my_time 80 falls
                // through to a normal enter.
                if (changeResp.my_time <= mNextTempLayer.oneKeyTime)
                {
                    DungeonMainLineOneKeyReq dmlr = new DungeonMainLineOneKeyReq();
                    dmlr.dungeon = mNextTempLayer.dungeonId;
                    dmlr.layer = (byte)mNextTempLayer.dungeonLayer;
                    dmlr.times = 1;
                    ProtocolManager.instance.SendMessage(NetProtocol.CommandCode.DUNGEON_MAIN_LINE_ONE_KEY_REQ, dmlr);
                    ManagerTemplate<DungeonsManager>.instance.nCurIdDungeon = mNextTempLayer.dungeonId;
                    return;
                }
            }

        }

        // Both branches build the same enter request from the cached state response's dungeon_id
        // and layer.
        if (mCurMapType == MapTypeFloorDungeon)
        {
            DungeonEnterReq deq = new DungeonEnterReq();
            deq.dungeon_id = ManagerTemplate<DungeonsManager>.instance.nStateTimeResp.dungeon_id;
            deq.dungeon_layer = ManagerTemplate<DungeonsManager>.instance.nStateTimeResp.layer;
            Facade.Instance.SendNotification(DungeonsCommand.NAME, deq, "DUNGEONS_FLOOR_ENTER");
        }
        else
        {
            DungeonEnterReq deq = new DungeonEnterReq();
            deq.dungeon_id = ManagerTemplate<DungeonsManager>.instance.nStateTimeResp.dungeon_id;
            deq.dungeon_layer = ManagerTemplate<DungeonsManager>.instance.nStateTimeResp.layer;
            Facade.Instance.SendNotification(DungeonsCommand.NAME, deq, "DUNGEONS_FLOOR_ENTER");
        }
        // These resets happen after the request is sent. Clearing nStateTimeResp is what makes the
        // main-line null guard catch a repeated click.
        OnQuitCancelBT();
        ManagerTemplate<DungeonsManager>.instance.IsDungeonOver = false;
        SetIsSuccess(false);
        ManagerTemplate<DungeonsManager>.instance.nStateTimeResp = null;
	}

	/// <summary>
	/// Bound to the QuitEnterTown button. A living player with pickable loot and a visible end
	/// plane gets a tip, the plane closes and the method returns. Otherwise it sets a UI flag for
	/// guild nugget or world boss maps, clears auto task and movement, and leaves in the way set by
	/// the scene type. Exceptions are logged, and the finally block always closes the quit panel.
	/// </summary>
	public void TryEnterTown(GameObject go = null)
	{
		try
		{
			if (PlayerManager.me.hp > 0 && MapItemManager.instance.HasPickableItemOnGround() && nEndCoputePlane.gameObject.activeInHierarchy)
			{
				TipsManager.ShowTip("你还有东西未捡取");
				nEndCoputePlane.gameObject.SetActive(false);
				return;
			}
            if (mCurMapType == MapTypeGuildNugget)
            {
				ManagerTemplate<UIManager>.instance.DungeonGuildbz = true;
            }
            else if(mCurMapType == MapTypeWorldBoss)
            {
                ManagerTemplate<UIManager>.instance.DungeonBossbz = true;
            }

            FightManager.CleanAutoTaskAndMove();
			switch (mSceneType)
			{
				case SceneType.Dungeon:
				case SceneType.DungeonBoss:
				case SceneType.Nuggest:
				case SceneType.ChongLou:
                case SceneType.VIPDungeon:
                case SceneType.PersonalDungeon:
					Facade.Instance.SendNotification(DungeonsCommand.NAME, null, "DUNGEONS_QUIT");
					break;
				case SceneType.GoldMan:
				case SceneType.KingPK:
                case SceneType.UndergroundPalace:
					Facade.Instance.SendNotification(DungeonsCommand.NAME, null, "DUNGEONS_BOSSHOME_LEAVE");
					break;
				case SceneType.MonsterAttackCity:
				case SceneType.WordBoss:
				case SceneType.GongCheng:
				case SceneType.MoltenIronFortActivityNotOpen:
					// Activity scenes change scene to the main city. If the player is already
					// there, only a tip is shown.
					if (MapSceneManager.curMapID != MapSceneManager.instance.MainCityId)
					{
						PlayerManager.instance.ChangeScene((int)MapSceneManager.instance.MainCityId);
					}
					else
					{
						TipsManager.ShowTip("您已在当前场景");
					}
					break;
				case SceneType.GuildBoss:
				case SceneType.BossHome:
				case SceneType.TeamBoss:
					Facade.Instance.SendNotification(DungeonsCommand.NAME, null, "DUNGEONS_BOSSHOME_LEAVE");
					break;
                case SceneType.QiYuDungeon:
					Facade.Instance.SendNotification(DungeonsCommand.NAME, null, "DUNGEONS_QUIT");
                    break;
				default:
					// Covers None, Arena and Max. A leave notification is sent only when the
					// KingOfPk marker is set.
					if (openFromKingOfPk == "KINGOFPK")
					{
						Facade.Instance.SendNotification(DungeonsCommand.NAME, null, "DUNGEONS_BOSSHOME_LEAVE");
						openFromKingOfPk = string.Empty;
					}
					break;
			}
		}
		catch(Exception e)
		{
			DaltaVo.LogError("Try Entery Town : " + e.ToString());
		}
		finally
		{
			OnQuitCancelBT();
		}
	}

	public void OpenMap(GameObject go)
	{
		ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/MapNavi/MapNaviPanel");
	}
	#endregion

	#region 系统级事件处理
    /// <summary>
    /// With key-driven pick-up, all items are picked and auto-attack is cleared. Otherwise
    /// auto-attack is cleared only when the auto-pickable goods list is empty. The win music then
    /// plays and SetIsSuccess(true) triggers the pass animation.
    /// </summary>
    public void PlaySuccessEffect()
	{
        if (MapSceneManager.instance.CurPickUpType == ConfigGroup.PICK_UP_TYPE_KEY)
        {
            MapItemManager.instance.PickItems();
            FightManager.CleanAutoATKState();
        }
		else
		{
			List<ResourceGood> resourceGoodList = MapItemManager.instance.GetAutoPickableGoodsList();

			if(resourceGoodList.Count == 0)
			{
				FightManager.CleanAutoATKState();
			}
		}
		MusicManager.instance.PlayMusic("dungon_win",5);
        SetIsSuccess(true);
	}

	#endregion

	#region 标准生命周期
	protected override void _Awake()
	{
		gInstance = this;


		// Values 0 through 19 cover None through Max, so "Max" is also a valid _FunPanel name. New
		// members need a higher bound, or _FunPanel will reject their names.
		for (int i = 0; i <= 19; ++i)
		{
			mDicSceneType[((SceneType)i).ToString()] = (SceneType)i;
		}

		// Paired with the removal in _OnDestroy. Each SCENE_PREPARED event runs LoadScene.
		EventManager.instance.AddEventListener(EventManager.instance, "SCENE_PREPARED", LoadScene);
	}

	protected override void _OnDestroy()
	{
		gInstance = null;

		EventManager.instance.RemoveEventListener(EventManager.instance, "SCENE_PREPARED", LoadScene);
	}

	/// <summary>
	/// Registers the sub-view prefab for each map type, then wires the buttons. The child paths and
	/// names must match the prefab hierarchy, or the lookups fail.
	/// </summary>
	protected override void _FirstInit()
	{
        System.Action<int, string> FormatUI = (mapType, uiPath) =>
        {
            mSceneBasePlane[mapType] = uiPath;
        };
        FormatUI(MapTypeFloorDungeon, "UI/Prefab/Dungeons/FloorScenceView");
        FormatUI(MapTypeTeamDungeon, "UI/Prefab/Dungeons/TeamScenceView");
        FormatUI(MapTypeGuildNugget, "UI/Prefab/Dungeons/JueJinView");
        FormatUI(MapTypeEncounter, "UI/Prefab/Dungeons/EncounterScenceView");
        FormatUI(MapTypeBossDungeon, "UI/Prefab/Dungeons/DungeonBossView");

		// Clicking the quit panel itself calls ShowQuitPanel, which only sets it active again.
		UIEventListener.Get(nQuitPanel).onClick = ShowQuitPanel;
		UIEventListener.Get(nOpenMapObj).onClick = OpenMap;

		UIEventListener.Get(UIUtil.FindFromChild<GameObject>(gameObject, "Panel/QuitPlane/main/QuitCancel")).onClick = OnQuitCancelBT;
		UIEventListener.Get(UIUtil.FindFromChild<GameObject>(gameObject, "Panel/QuitPlane/main/QuitClose")).onClick = OnQuitCancelBT;
		UIEventListener.Get(UIUtil.FindFromChild<GameObject>(gameObject, "Panel/QuitPlane/main/QuitEnterTown")).onClick = TryEnterTown;
		UIEventListener.Get(UIUtil.GetChildByName<UIButton>(gameObject, "QuitBT").gameObject).onClick = OnClickQuit;
		this._quitPlayTween = UIUtil.GetChildByName<TweenPosition>(gameObject, "QuitBT");

        _btnMonsterList = UIUtil.GetChildByName<UIButton>(gameObject, "btnMonsterList");
        _btnMonsterList.onClick.Add(new EventDelegate(OnClickMonsterList));
        _btnOneDiscount = UIUtil.GetChildByName<UIButton>(gameObject, "btnOneDiscount");
        _btnOneDiscount.onClick.Add(new EventDelegate(OnClickBtnOneDiscount));
        // This is the initial visibility. SelectPanelFrame hides the button on each _FunPanel and
        // shows it again only for UndergroundPalace.
        _btnOneDiscount.gameObject.SetActive(PlayerManager.instance.CheckOwnFunction((int)OpenFunctionManager.INDEX.ONEDISCOUNTSTORE));

        // After the delay, the quit tween plays in the direction given by TownUI.isMenuShow.
        DelayCallManager.Instance().AddDelay(msg => 
        { 
            _quitPlayTween.Play(TownUI.isMenuShow); 
        }, null, 2);
	}

	/// <summary>
	/// Marks the player as in a dungeon and hides the rank list and timer. It subscribes to
	/// RIGHT_MENU_ACTION on DungeonsManager, and _OnDisable undoes both the subscription and the
	/// flag.
	/// </summary>
	protected override void _Init()
	{
		ManagerTemplate<DungeonsManager>.instance.IsAtDungeon = true;
		GetScrollInfoView().nWorldBossRank.gameObject.SetActive(false);
        nShowTime.gameObject.SetActive(false);
		EventManager.instance.AddEventListener(ManagerTemplate<DungeonsManager>.instance, "RIGHT_MENU_ACTION", RightMenuStateChange);
	}

	/// <summary>
	/// args[0] must be a bool; any other value makes the cast throw.
	/// </summary>
	void RightMenuStateChange(params object[] args)
	{
		this._quitPlayTween.Play((bool)args[0]);
	}

	/// <summary>
	/// Returns the panel to a neutral state: the sub-view is reset, the map type is 0, the movie
	/// clone is destroyed and the quit panel is closed. It also clears the cached dungeon state and
	/// the in-dungeon flag.
	/// </summary>
	protected override void _OnDisable()
	{
		nShowTime.gameObject.SetActive(false);
		nSceneBase.Reset();
		isShowBase = false;
		mCurMapType = 0;

		if(nClone != null) GameObject.Destroy(nClone);

		OnQuitCancelBT();

		ManagerTemplate<DungeonsManager>.instance.nStateTimeResp = null;
		ManagerTemplate<DungeonsManager>.instance.IsAtDungeon = false;

		EventManager.instance.RemoveEventListener(ManagerTemplate<DungeonsManager>.instance, "RIGHT_MENU_ACTION", RightMenuStateChange);
	}

	/// <summary>
	/// An unknown name logs and returns with nothing changed. Any ArenaFightView child is recycled
	/// first, so that SelectPanelFrame can create a fresh one for Arena. The order matters: the
	/// frame is set first, then the show mode, which overrides exit text and timer visibility. The
	/// description follows, then the sub-view, which receives the scroll view, and finally the
	/// scroll view reset.
	/// </summary>
	public override void _FunPanel(string funType)
	{
		if (!mDicSceneType.ContainsKey(funType))
		{
			DaltaVo.LogError("Can not find type == [" + funType + "] Scene Type!!!");
			return;
		}

		ArenaFightView afv = GetComponentInChildren<ArenaFightView>();
		if (afv != null)
		{
			Pool.Recycle(afv);
		}

		mSceneType = mDicSceneType[funType];
		mCurMapType = MapSceneManager.instance.getCurMapInfo().sceneType;

		nEndCoputePlane.gameObject.SetActive(false);

		nLeaveBt.SetActive(false);
		// The leave button appears only for the four town activity scenes.
		if (mSceneType == SceneType.MonsterAttackCity
			|| mSceneType == SceneType.WordBoss
			|| mSceneType == SceneType.GongCheng
			|| mSceneType == SceneType.MoltenIronFortActivityNotOpen)
		{
			nLeaveBt.SetActive(true);
		}
		SelectPanelFrame();
		SelectShowMode();
		SetIsSuccess(false);
		UpdateDesc();

		CreateSceneBase(mCurMapType);

		GetScrollInfoView().Reset();
	}

	private void UpdateDesc()
	{
		switch (mSceneType)
		{
			case SceneType.MonsterAttackCity:
				if (MapSceneManager.instance.getCurMapInfo() != null
					&& nSceneName != null)
				{
					nSceneName.text = MapSceneManager.instance.getCurMapInfo().sceneName;
					GetScrollInfoView().SetTitle(nSceneName.text);
					GetScrollInfoView().SetDecExtern(0, DungeonSceneBase.SetDefaultColor("活动名称 : " + ColorConst.colorString06 + "怪物攻城[-]"));
				}
				break;
			case SceneType.WordBoss:
				break;
			case SceneType.GongCheng:
				break;
			case SceneType.MoltenIronFortActivityNotOpen:
				if (MapSceneManager.instance.getCurMapInfo() != null
					&& nSceneName != null)
				{
					nSceneName.text = MapSceneManager.instance.getCurMapInfo().sceneName;
					GetScrollInfoView().SetTitle(nSceneName.text);
					GetScrollInfoView().SetDecExtern(0, ColorConst.colorStringA + "当前场景无活动");
				}
				break;
            case SceneType.VIPDungeon:
            case SceneType.PersonalDungeon:
				if (MapSceneManager.instance.getCurMapInfo() != null
					&& nSceneName != null)
				{
					nSceneName.text = MapSceneManager.instance.getCurMapInfo().sceneName;
					GetScrollInfoView().SetTitle(nSceneName.text);
				}
				break;
			default:
				if (MapSceneManager.instance.getCurMapInfo() != null
					&& nSceneName != null)
				{
					nSceneName.text = MapSceneManager.instance.getCurMapInfo().sceneName;
					GetScrollInfoView().SetTitle(nSceneName.text);
					GetScrollInfoView().SetDecExtern(0, DungeonSceneBase.SetDefaultColor("副本名称 : " + ColorConst.colorString06 + nSceneName.text + "[-]"));
				}
				break;
		}
	}

	/// <summary>
	/// Picks the info-view mode per scene type. WordBoss and GongCheng finish with the timer shown
	/// and the background and label hidden, which overrides the earlier SetBgAndLabelActive(true).
	/// </summary>
	private void SelectShowMode()
	{
		switch (mSceneType)
		{
			case SceneType.BossHome:
			case SceneType.TeamBoss:
				GetScrollInfoView().SetModule(ScrollInfoView.SceneMode.Town);
				GetScrollInfoView().SetBgAndLabelActive(true);
				break;
			case SceneType.MonsterAttackCity:
				eixtInfo.text = "你确定要离开熔火堡吗?";
				GetScrollInfoView().SetModule(ScrollInfoView.SceneMode.TownActivity);
				GetScrollInfoView().SetBgAndLabelActive(true);
				break;
			case SceneType.WordBoss:
				eixtInfo.text = "你确定要离开熔火堡吗?";
				GetScrollInfoView().SetModule(ScrollInfoView.SceneMode.TownActivity);
				GetScrollInfoView().SetBgAndLabelActive(true);

				if (mSceneType == SceneType.WordBoss || mSceneType == SceneType.GongCheng)
				{
					nShowTime.gameObject.SetActive(true);
					GetScrollInfoView().SetBgAndLabelActive(false);
				}
				break;
			case SceneType.GongCheng:
				eixtInfo.text = "你确定要离开熔火堡吗?";
				GetScrollInfoView().SetModule(ScrollInfoView.SceneMode.TownActivity);
				GetScrollInfoView().SetBgAndLabelActive(true);
				nShowTime.gameObject.SetActive(true);
				GetScrollInfoView().SetBgAndLabelActive(false);
				break;
			case SceneType.MoltenIronFortActivityNotOpen:
				eixtInfo.text = "你确定要离开熔火堡吗?";
				GetScrollInfoView().SetModule(ScrollInfoView.SceneMode.TownActivity);
				GetScrollInfoView().SetBgAndLabelActive(true);
				break;

            case SceneType.UndergroundPalace:
				GetScrollInfoView().SetModule(ScrollInfoView.SceneMode.Mission);
                GetScrollInfoView().mMissionModule.gameObject.SetActive(false);
                break;

			case SceneType.KingPK:
                eixtInfo.text = ColorConst.colorStringA + "中途离开将失去全部[20ff00]荣誉奖励，\n\n" + ColorConst.colorStringA + "请您确定是否要离开活动场景？";
				GetScrollInfoView().SetModule(ScrollInfoView.SceneMode.TownRanking);
				GetScrollInfoView().SetBgAndLabelActive(true);
				break;
			default:
				GetScrollInfoView().SetModule(ScrollInfoView.SceneMode.Mission);
				break;
		}
	}

	/// <summary>
	/// Resets the shared widgets to their defaults, then applies the scene-specific ones.
	/// isShowMapObj is false only for GuildBoss and Arena, and it sets nShowTime at the end.
	/// SelectShowMode can change nShowTime again afterwards.
	/// </summary>
	private void SelectPanelFrame()
	{
		bool isShowMapObj = true;

        _btnMonsterList.gameObject.SetActive(false);
        _btnOneDiscount.gameObject.SetActive(false);
		nWorldBossRank.gameObject.SetActive(false);
        GetScrollInfoView().nkillRank.gameObject.SetActive(false);
        GetScrollInfoView().nTeamGroup.gameObject.SetActive(true);
        eixtInfo.text = "你确定要离开副本吗?";
        switch (mSceneType)
		{
			case SceneType.WordBoss:

                GetScrollInfoView().nWorldBossRank.gameObject.SetActive(true);
                GetScrollInfoView().nWorldBossRank.btnRoll.gameObject.SetActive(false);
				SetWorldBoss();
                // Below the world boss open level, the player's own rank entry is hidden and the
                // limit is passed to the rank view.
                int openLevel = ManagerTemplate<PlayerManager>.instance.GetFmOpenLv((int)OpenFunctionManager.INDEX.WORLD_BOSS);
                if(PlayerManager.me.lv < openLevel)
                {
                    GetScrollInfoView().nWorldBossRank.IsHideMeInfo = true;
                    GetScrollInfoView().nWorldBossRank.lvLimit = openLevel;
                }
				break;

			case SceneType.GongCheng:

				GetScrollInfoView().nWorldBossRank.gameObject.SetActive(false);
				GetScrollInfoView().CampWarView.gameObject.SetActive(true);
				GetScrollInfoView().mPkModule.gameObject.SetActive(false);
				break;

            case SceneType.UndergroundPalace:
                GetScrollInfoView().nWorldBossRank.gameObject.SetActive(false);
                GetScrollInfoView().CampWarView.gameObject.SetActive(false);
                GetScrollInfoView().mPkModule.gameObject.SetActive(false);
                _btnMonsterList.gameObject.SetActive(true);
                _btnOneDiscount.gameObject.SetActive(oneDiscountShowStatus());
                break;

            case SceneType.GuildBoss:
                nWorldBossRank.gameObject.SetActive(true);
                isShowMapObj = false;
                SetGuildBossRankInfo();
                break;
                
            case SceneType.MoltenIronFortActivityNotOpen:
                GetScrollInfoView().nWorldBossRank.gameObject.SetActive(false);
                GetScrollInfoView().CampWarView.gameObject.SetActive(false);
                GetScrollInfoView().mPkModule.gameObject.SetActive(false);
                break;

			case SceneType.Arena:
				GetScrollInfoView().nWorldBossRank.gameObject.SetActive(false);
				GetScrollInfoView().CampWarView.gameObject.SetActive(false);
				GetScrollInfoView().mPkModule.gameObject.SetActive(false);

				// Creates the arena view under this transform. The next _FunPanel call recycles
				// it.
				Pool.Get("UI/Prefab/Arena/AreanFightView", transform);
				isShowMapObj = false;
				break;

            case SceneType.KingPK:
                GetScrollInfoView().nWorldBossRank.gameObject.SetActive(false);
				GetScrollInfoView().CampWarView.gameObject.SetActive(false);
				GetScrollInfoView().mPkModule.gameObject.SetActive(true);

                GetScrollInfoView().nkillRank.gameObject.SetActive(true);
                GetScrollInfoView().nTeamGroup.gameObject.SetActive(false);
                SetKillRankInfo();
                break;

			default:
				GetScrollInfoView().nWorldBossRank.gameObject.SetActive(false);
				GetScrollInfoView().mPkModule.gameObject.SetActive(false);
				GetScrollInfoView().CampWarView.gameObject.SetActive(false);
                isShowMapObj = true;

				break;
		}
        nShowTime.gameObject.SetActive(isShowMapObj);
	}

	/// <summary>
	/// Reapplies the panel only while the current map's type is MapTypeMonsterAttackCity. On other
	/// maps the call does nothing.
	/// </summary>
	public void UpdatePlaneToActivity(string sceneType)
	{
		if (MapSceneManager.instance.getCurMapInfo().sceneType 
			!= MapTypeMonsterAttackCity)
		{
			return;
		}
		_FunPanel(sceneType);
	}

	/// <summary>
	/// Does nothing while there is no current map info. Each case writes description lines by slot
	/// index (the first argument), then ShowAllDec shows them. Any exception is logged and the next
	/// frame tries again.
	/// </summary>
	void Update()
	{
		if (MapSceneManager.instance.getCurMapInfo() == null)
		{
			return;
		}
		try
		{
			switch (mSceneType)
			{
				case SceneType.Dungeon:
					GetScrollInfoView().UpdateTime(0, -1);
					GetScrollInfoView().UpdateMonster(1, 0);
					GetScrollInfoView().UpdateWave(2, mSceneType);
					break;
				case SceneType.GoldMan:
				{
					if (DungeonsManager.instance.timesResp != null)
					{
						// The remaining count is the maximum minus the times used. With max_times
						// 3 and times 1, it passes 2 and 3.
						int lastTimes = DungeonsManager.instance.timesResp.max_times - DungeonsManager.instance.timesResp.times;
						int totalTimes = DungeonsManager.instance.timesResp.max_times;
						GetScrollInfoView().UpdateWave(0, lastTimes,totalTimes, "剩余次数 : ");
					}
					else
					{
						GetScrollInfoView().UpdateWave(0, 0,0, "剩余次数 : ");
					}

					if (DungeonsManager.instance.stateResp != null)
					{
						// State 0 shows double time as not started. Any other state shows the
						// seconds left, computed as the response time minus the current server
						// time.
						if (DungeonsManager.instance.stateResp.state == 0)
						{
							GetScrollInfoView().SetDecExtern(1, DungeonSceneBase.SetDefaultColor("双倍时间 : ") + ColorConst.colorStringA + "未开启[-]");
							GetScrollInfoView().SetDecExtern(2, ColorConst.colorStringA + "未处于双倍时间");
						}
						else
						{
							long lastTime = DungeonsManager.instance.stateResp.time - TimeManager.instance.CurServerTimeSec();
							GetScrollInfoView().UpdateTime(1, (int)lastTime, "双倍时间 : ");
							GetScrollInfoView().SetDecExtern(2, ColorConst.colorString06 + "双倍奖励时间");
						}
					}
					else
					{
						GetScrollInfoView().SetDecExtern(1, DungeonSceneBase.SetDefaultColor("双倍时间 : ") + ColorConst.colorString07 + "时间查询失败[-]");
					}
				}
					break;

				case SceneType.KingPK:
				{
					if (DungeonsManager.instance.pkSceneStageResp != null)
					{
						// Seconds until the stage time in the response. The value is negative once
						// that time has passed.
						long lastTime = DungeonsManager.instance.pkSceneStageResp.time - TimeManager.instance.CurServerTimeSec();

						// With no player-count response, the first frame past the stage time shows
						// one tip. Otherwise stage 1 shows a different tip once.
						if (DungeonsManager.instance.pkScenePlayerCountResp == null)
						{
							if (lastTime <= 0 && !endStatus)
							{
								TipsManager.ShowTip(4763);
								endStatus = true;
							}
						}
						else if (DungeonsManager.instance.pkSceneStageResp.stage == 1 && !fightStatus)
						{
							TipsManager.ShowTip(4771);
							fightStatus = true;
						}

						string result = string.Empty;
						// Stage 0 counts down to the start and other stages count down to the end.
						// A negative remaining time shows 00:00.
						if (lastTime >= 0)
						{
							if (DungeonsManager.instance.pkSceneStageResp.stage == 0)
							{
								result = DungeonSceneBase.SetDefaultColor("活动开始 : ") + ColorConst.colorString06 + TimeManager.FormatTimeMinSec(lastTime) + "\n";
							}
							else
							{
								result = DungeonSceneBase.SetDefaultColor("活动结束 : ") + ColorConst.colorString06 + TimeManager.FormatTimeMinSec(lastTime) + "\n";
							}
						}
						else
						{
                            result = DungeonSceneBase.SetDefaultColor("活动结束 : ") + ColorConst.colorString06 + "00:00[-]\n";
						}

						if (DungeonsManager.instance.pkSceneStatus != null)
						{
							// The config for the player's layer gives the caps for kill points and
							// deaths. A null config leaves both lines out of the text.
							Config.CfgPkKing config = DungeonsManager.instance.getPkDataByLayer(DungeonsManager.instance.pkSceneStatus.layer);
							if (config != null)
							{
								int weight = config.point;
                                result += DungeonSceneBase.SetDefaultColor("击杀积分 : ") + ColorConst.colorStringC +
                                          DungeonsManager.instance.pkSceneStatus.point + "/" + weight + "[-]\n";
                                result += DungeonSceneBase.SetDefaultColor("死亡次数 : ") + ColorConst.colorStringC +
                                          DungeonsManager.instance.pkSceneStatus.death + "/" + config.death+"[-]";
							}
						}
						else
						{
                            result += DungeonSceneBase.SetDefaultColor("击杀积分 : ") + ColorConst.colorStringC + "0/0\n";
                            result += DungeonSceneBase.SetDefaultColor("死亡次数 : ") + ColorConst.colorStringC + "0/0";
						}
						GetScrollInfoView().SetDecExtern(0, result);

						lastTime = 0;
					}
				}
					break;

				case SceneType.MonsterAttackCity:
				{
					int sumTime = DungeonsManager.instance.GetOpenBossHomeEndTime(4);
					// A negative value hides the timer and skips the timer and boss lines.
					if (sumTime >= 0)
					{
						GetScrollInfoView().UpdateTime(1, sumTime);
						GetScrollInfoView().UpdateBoss(2, "剩余首领 : ");
						nShowTime.gameObject.SetActive(true);
					}
					else
					{
						nShowTime.gameObject.SetActive(false);
					}
				}
					break;
				case SceneType.BossHome:
				{
					// Seconds left, computed as the boss home end time minus the server time. A
					// negative value hides the timer.
					int sumTime = DungeonsManager.instance.bossHomeStateResp.time - (int)TimeManager.instance.CurServerTimeSec();
					if (sumTime >= 0)
					{
						GetScrollInfoView().UpdateTime(1, sumTime);
						GetScrollInfoView().UpdateBoss(2, "剩余首领 : ");
						nShowTime.gameObject.SetActive(true);
					}
					else
					{
						nShowTime.gameObject.SetActive(false);
					}
				}
					break;

				case SceneType.VIPDungeon:
                case SceneType.PersonalDungeon:
					GetScrollInfoView().UpdateTime(0, -1);
					GetScrollInfoView().UpdateMonster(1, 0);
					GetScrollInfoView().UpdateWave(2, mSceneType);
					break;

				case SceneType.MoltenIronFortActivityNotOpen:
				{
					string openActivityTime = string.Empty;
					string openActivityName = DungeonsManager.instance.GetNearDateOpenActivityName(out openActivityTime);
					GetScrollInfoView().SetDecExtern(1, ColorConst.colorStringA + "下次活动 : " + ColorConst.colorString06 + openActivityName);
					GetScrollInfoView().SetDecExtern(2, ColorConst.colorStringA + "距离开始 : " + ColorConst.colorString06 + openActivityTime);
				}
					break;
				case SceneType.WordBoss:
				case SceneType.GuildBoss:
					GetScrollInfoView().UpdateTime(1, DungeonsManager.instance.GetBossHomeLeftTime());
					GetScrollInfoView().UpdateBoss(2);
					break;

				case SceneType.GongCheng:
					break;
                case SceneType.UndergroundPalace:
                    GetScrollInfoView().UpdateBoss(2, "剩余首领 : ");
                    break;
			}

			// Runs after every case, including those that write nothing.
			GetScrollInfoView().ShowAllDec();
		}
        catch (System.Exception e)
		{
            DaltaVo.LogError("DungeonScenePlane Update Left Page Excetion, Exception Detail : " + e.ToString());
		}
	}

	/// <summary>
	/// The clone instance must be a ScrollInfoView, otherwise the cast throws.
	/// </summary>
	private ScrollInfoView GetScrollInfoView()
	{
		return (ScrollInfoView)nCloneTimeBoCi.instance;
	}


	#endregion
	/// <summary>
	/// Only true sends the pass-animation notification. False just clears the flag.
	/// </summary>
	private void SetIsSuccess(bool value)
	{
		isSuccess = value;
		if (isSuccess)
			Facade.Instance.SendNotification("SHOW_ANIMATION_TIPS", "Animation/Effect/FubenPass_Effects/FubenPass_Effects_animation");
	}

	/// <summary>
	/// On SCENE_PREPARED for activity, boss, main-line and floor maps, the previous clone is
	/// hidden. A new copy of SpritMovieObj is placed under the same parent at the same local
	/// position with unit scale. Destruction is scheduled 2.5 s later.
	/// </summary>
	private void LoadScene(params object[] args)
	{
        switch (MapSceneManager.instance.getCurMapInfo().sceneType)
        {
            case MapTypeActivityDungeon:
            case MapTypeBossDungeon:
            case MapTypeMainLineDungeon:
            case MapTypeFloorDungeon:
                            if (nClone != null) nClone.SetActive(false);

                            if (SpritMovieObj)
                            {
                                nClone = Instantiate(SpritMovieObj);
                                nClone.transform.parent = SpritMovieObj.transform.parent;
                                nClone.transform.localPosition = SpritMovieObj.transform.localPosition;
                                nClone.transform.localScale = Vector3.one;
                                nClone.SetActive(true);
                            }
                            GameObject.Destroy(nClone, 2.5f);
                            break;
                    
        }
     
    }

	/// <summary>
	/// A map type with a registered path loads that sub-view and gives it the scroll info view. Any
	/// other map type resets the slot.
	/// </summary>
	private void CreateSceneBase(int ty)
	{
        
		if (mSceneBasePlane.ContainsKey(ty))
		{
			nSceneBase.SetTypePath(mSceneBasePlane[ty]);
			(nSceneBase.instance as DungeonSceneBase).SetScrollInfoView(GetScrollInfoView());
			isShowBase = true;
		}
		else
		{
			nSceneBase.Reset();
			isShowBase = false;
		}
	}

	/// <summary>
	/// Closes the quit panel if it is assigned. It is used as a click handler and after most
	/// actions.
	/// </summary>
	public void OnQuitCancelBT(GameObject go = null)
	{
		if (nQuitPanel != null)
		{
			nQuitPanel.SetActive(false);
		}
	}

	void OnClickQuit(GameObject go)
	{
		ShowQuitPanel();
	}

    void OnClickMonsterList()
    {
        ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/DailyActivity/UndergroundPalaceMonsterListPanel");
    }

    /// <summary>
    /// Availability is checked again at click time. The panel opens only when the function config
    /// for the store exists.
    /// </summary>
    void OnClickBtnOneDiscount()
    {
        if (oneDiscountShowStatus())
        {
            var funcCfg = ManagerTemplate<UIManager>.instance.GetFuncCfgWithOpenIndex((int)OpenFunctionManager.INDEX.ONEDISCOUNTSTORE);
            if (funcCfg != null)
            {
                ManagerTemplate<UIManager>.instance.ShowUIPanel(funcCfg.ui.panel, true, funcCfg.ui.func);
            }
        }
    }

    /// <summary>
    /// Both conditions must hold: the player owns the function and LevelBuyManager reports it
    /// available.
    /// </summary>
    bool oneDiscountShowStatus()
    {
        var bopen = PlayerManager.instance.CheckOwnFunction((int)OpenFunctionManager.INDEX.ONEDISCOUNTSTORE);
        return bopen && ManagerTemplate<LevelBuyManager>.instance.isFunctionAvailable();
    }
}
