/*
 * Keeps the local player's server record (PlayerAllInfo) in step with server protocol responses
 * and derives client state from it. OnInit loads the config tables and registers the protocol and
 * event handlers; OnDispose removes the same handlers. The full-info response replaces the record
 * and calls initPlayerView, which builds the hero GameObject and MapAvatarData. The static
 * PlayerVO and PlayerView accessors, and most hero queries, read through that avatar data, so they
 * need the player info to have arrived first. Later int and string deltas, buffs, panel-open
 * lists, gemstone, strengthen, fruit and daily-mask responses update cached state and refresh red
 * points. The class also syncs movement to the server, runs scene changes including the fly-kicks
 * teleport, and uses potions automatically when HP is low.
 */
using System;
using PrireLin;
using PrireLin.Managers;
using UnityEngine;
using System.Collections;
using System.Reflection;
using Config;
using JsonFx.Json;
using NetProtocol;
using Currency = Config.Currency;
using SimpleAI.Navigation;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Linq;



/// <summary>
/// 自己的玩家
/// </summary>
public class PlayerManager : ManagerTemplate<PlayerManager>
{
    /// <summary>
    /// The string values match the literals passed to DispatchEvent in _OnPlayerBuffDel and
    /// _OnGetPanelList, so listeners can subscribe with these constants instead of repeating the
    /// strings.
    /// </summary>
    public const string PLAYER_SOBER = "PLAYER_SOBER", PLAYER_GET_OWN_FUNC_LIST = "PLAYER_GET_OWN_FUNC_LIST"; // events this manager dispatches
    /// <summary>
    /// Each value is copied from RedPointEventData.FuncType, so casting either enum to int gives
    /// the same number.
    /// </summary>
    public enum sFunction { WING = (int)RedPointEventData.FuncType.FET_WING, MOUNT = (int)RedPointEventData.FuncType.FET_RIDE } // function openIndex
    public enum FunctionID { Society = (int)RedPointEventData.FuncType.FET_GUILD } // the guild (alliance) function
    /// <summary>
    /// Used in IsInHeroSightArea as the limit on the sum of the x and y grid offsets, counted in
    /// grid cells.
    /// </summary>
    private const int sightArea = 30;//视野范围
    /// <summary>
    /// Measured in server seconds. Both OnHiddleAround and NoticeLessMediacTip use it to throttle
    /// repeated tips.
    /// </summary>
    private const int tipInveral = 60;//advance tip once 60s long.
    
    /// <summary>
    /// Must be set before submitRoleRole runs, because that method reads its server_id and
    /// server_name. The first successful player-info handling also saves it as the last login
    /// server.
    /// </summary>
    public ServerInfo playerServerInfo;
    public int hurtedStatus; //0表示还没检查，1表示受到初伤，2表示已提示过初伤

    public static string accname;

    public static int NavPassIndex;

    public bool isHurtByPlayer;//受到玩家攻击后通过网速的同步要进行闪红空白
    public bool isShowHurtTips;
    public bool isCollect;
    public bool isAutoCollect;
    public bool IsScengLockWaitingForResponse = false;
    //当玩家在创角时真实PlayerId获取完毕再创建角色或刷新角色
    public bool isCreateingRole;
    /// <summary>
    /// OnDispose resets this to CreateCharItem.Career.None.
    /// </summary>
    public CreateCharItem.Career tmpCreateCareer;
    /// <summary>
    /// OnInit creates this as an empty record. Each successful full-info response replaces the
    /// whole object, and the int and string delta handlers then write individual fields into it by
    /// reflection.
    /// </summary>
    private NetProtocol.PlayerAllInfo _playerDetail;

    public bool isFirstHurted
    {
        //0表示还没检查，1表示受到初伤，2表示已提示过初伤
        get { return hurtedStatus == ConstValue.PLAYER_HURTED_STATUS_FIRST; }
    }

    public NetProtocol.PlayerAllInfo player
    {
        get { return _playerDetail; }
    }

    public bool isFighting
    {
        // f_status is treated as a server-time timestamp in seconds. With f_status 1000, the
        // player counts as fighting at second 995 and no longer at second 1000.
        get { return ManagerTemplate<TimeManager>.instance.CurServerTimeSec() < me.f_status; }
    }

    private GameObject _playerView;

    public GameObject playerView
    {
        get { return _playerView; }
        set { _playerView = value; }
    }

    private PlayerVO _heroVO;

    /// <summary>
    /// Returns null until the shared instance exists and initPlayerView has fetched the PlayerVO
    /// component from the hero view.
    /// </summary>
    public static PlayerVO heroVO {
        get {
    
            if (ManagerTemplate<PlayerManager>.instance == null)
            {
                return null;
            }
            if (ManagerTemplate<PlayerManager>.instance._heroVO == null)
            {
                return null;
            }
            return ManagerTemplate<PlayerManager>.instance._heroVO;
        }
    }

    #region 导航点坐标
    /// <summary>
    /// Vector2.zero means there is no navigation target. UseFlyKicksHandle relies on that value to
    /// decide whether to fly to this point.
    /// </summary>
    private Vector2 _targetNavigationPoint = Vector2.zero;
    public Vector2 TargetNavigationPoint
    {
        get { return _targetNavigationPoint; }
    }
    #endregion

    /// <summary>
    /// Registrations checked by NolifyUpdateInfo. Each one names an event context plus the int or
    /// string properties it cares about.
    /// </summary>
    private List<GameEventNeedNotify> gameEventNotifyList = new List<GameEventNeedNotify>();

    public NetProtocol.StrenInfo[] checkingPlayerStrenInfo;

    #region 刷新哪数据 通知哪模块
    /// <summary>
    /// Duplicates are detected only by the pair of EventName and EventContext. A second
    /// registration for the same pair with different property lists is dropped, so the first
    /// registration's lists stay in force.
    /// </summary>
    public void addGameEventNotify(GameEventNeedNotify notify)
    {
        bool isContained = false;
        for (int i = 0; i < gameEventNotifyList.Count; i++)
        {
            if (gameEventNotifyList[i].EventName == notify.EventName && gameEventNotifyList[i].EventContext == notify.EventContext)
            {
                isContained = true;
                break;
            }
        }
        if (isContained == false)
        {
            gameEventNotifyList.Add(notify);
        }
    }
    #endregion



    /// <summary>
    /// Cached lazily by HeroAniContrl.
    /// </summary>
    PlayerAnimationContoller aniContrl;

    public PlayerAnimationContoller HeroAniContrl
    {
        get
        {
            // The lookup runs only while the cache is empty and a view exists. Once a controller
            // is found it is kept, even if playerView is later assigned a different object.
            if (aniContrl == null && playerView != null)
            {
                aniContrl = playerView.GetComponent<PlayerAnimationContoller>();
            }

            return aniContrl;
        }
    }

	#region owner open function list
	/// <summary>
	/// Decides whether the next non-empty panel response replaces ownpanellist outright or is
	/// merged into it. OnInit sets it back to true.
	/// </summary>
	private bool isFirstOwnPanelList = true;
    private List<PanelId> ownpanellist = new List<PanelId>();
    public List<PanelId> OwnPanelList
    {
        get { return ownpanellist; }
    }
    #endregion

    #region 是否拥有开放系统的方法

    /// <summary>
    /// Set by ChangeScene after the change request is sent. OnSceneLoaded invokes it once when the
    /// next scene is entered and then clears it.
    /// </summary>
    private Action ChangeScenecallBack = null;
	/// <summary>
	/// Holds every panel entry seen since the first list. A panel id missing from it is reported
	/// once through TOWN_PANLE_FUN_OPEN, and OwnedFunction searches it.
	/// </summary>
	private List<PanelId> oldOwnPanelList = new List<PanelId> ();
	/// <summary>
	/// Latest PanelId per id, overwritten for every entry of every panel response. isOpenUI reads
	/// status from here, and IsNewOpenFunction uses key presence to tell an id has been seen
	/// before.
	/// </summary>
	private Dictionary<int, PanelId> mDirPanelResp = new Dictionary<int, PanelId>();
    /// <summary>
    /// Ids in this list are skipped when red-point nodes are refreshed in _OnGetPanelList.
    /// OnDispose clears it.
    /// </summary>
    private List<byte> mOpenList = new List<byte>();

    /// <summary>
    /// 功能是否开放或配置为直接显示图标
    /// </summary>
    public bool isOpenUI(int id)
    {
        // Id 0 is always open, and an id never sent by the server is closed. Otherwise an entry is
        // open if its status is 1 or its FunctionOpenCfg has isShowIcon 1. So status 2 with
        // isShowIcon 1 returns true, and status 2 without it returns false. Any status other than
        // 1 or 2 is logged but still goes through the same rule.
        if (id == 0)
        {
            return true;
        }
        if (!mDirPanelResp.ContainsKey(id))
        {
            return false;
        }
        bool isShowIcon = false;
        FunctionOpenCfg functionOpen = GetFuncOpenCfg(id);
        if (functionOpen != null)
        {
            isShowIcon = functionOpen.isShowIcon == 1;
        }
        bool isOpen = mDirPanelResp[id].status == 1 || isShowIcon;
        if (mDirPanelResp[id].status != 1 && mDirPanelResp[id].status != 2)
        {
            JZLog.LogError("id == [" + id + "] status == [" + mDirPanelResp[id].status + "] you should check this function by yourself!");
        }
        return isOpen;
    }

    #endregion

    /// <summary>
    /// Cached PlayerAllInfo type used by GetProperty and SetProperty. OnInit sets it.
    /// </summary>
    private System.Type _type;

    private EscortManagerRefreshRedPoint refreshRedPoint = new EscortManagerRefreshRedPoint();

    #region 玩家buff表
    /// <summary>
    /// Id of the other-player info request still waiting for an answer, or 0 when none is pending.
    /// </summary>
    private long mReqPlayerid;
    public BuffcfgTbl _bufftpl;
    
    #endregion

    #region 玩家等级表
    public PlayerlvcfgTbl _playerlvtpl;
    #endregion

    #region 玩家战力tbl
    public PowercfgTbl _powtpl;
    #endregion

    #region 功能开放tbl
    public FunctionOpenCfgTbl _funcOpentpl;
    #endregion

    #region 吞噬&灵魂石
    public CfgGemstoneCellMosaicTbl nCfgGemstoneCellMosaicTbl;
    public CfgGemstoneColumnTbl nCfgGemstoneColumnTbl;
    #endregion

    #region 自动释放技能
    private AutoAtkSkillCfgTbl _autoATKSkilltpl;
    #endregion
    #region
    private List<StrenInfo> allEquipPartInfo = new List<StrenInfo>();
    #endregion
	#region 水晶
	private FruitAttrGoodsDataTbl _fruitGoodsTbl;
	#endregion
	/// <summary>
	/// Links each fruit attribute name to the goods id of its item. _OnFruitRefresh uses it to
	/// count owned fruit.
	/// </summary>
	public FruitAttrGoodsDataTbl fruitGoodsTbl {get{ return _fruitGoodsTbl;}}
    #region 新强化
    private NewStrengthenTbl _newStrengthenTbl;
    #endregion

    #region 玩家 职业 贴图
    private DataCareerTbl dataCareerTbl;
    #endregion
    #region 内功
    //转生表
    private DataInnerTbl _dataInnerTbl;
    //内功兑换表
    private InnerExchangeDataTbl _innerExchangeDataTbl;
    public InnerExchangeDataTbl InnerExchangeDataTbl { get { return _innerExchangeDataTbl; } }

    /// <summary>
    /// Replaced by each successful PLAYER_INNER_INFO_RESP, and null until the first one arrives.
    /// </summary>
    public PlayerInnerInfoResp InnerInfoResp = null;
    #endregion
    #region 果实配表
    private FruitLimitDataTbl _fruitLimitTbl;
    private FruitLimitCfg _myFruitLimitCfg;
    public List<AttrNum> myFruitAttrs {
		get{
            // The per-career list is rebuilt only when the level differs from the level last
            // cached. Reading this property on every backpack update therefore costs one int
            // compare until a level-up happens.
            if (cachedLevel != me.lv)
            {
                cachedLevel = me.lv;
                // Picks the FruitLimit row whose level equals the current level. The branches
                // below then take that row's warrior, mage or taoist column. A career matching
                // none of the three keeps whatever list was cached before.
                _myFruitLimitCfg = _fruitLimitTbl.data.Find(e => e.level == me.lv);
                if (me.career == (int)PlayerData.Career.WARRIOR)
                {
                    _myFruitAttrs = _myFruitLimitCfg.warrior;
                }
                else if (me.career == (int)PlayerData.Career.MAGICPOWER)
                {
                    _myFruitAttrs = _myFruitLimitCfg.mage;
                }
                else if (me.career == (int)PlayerData.Career.TAOIST)
                {
                    _myFruitAttrs = _myFruitLimitCfg.taoist;
                }
            }

            return _myFruitAttrs;
		}
	}
	private List<AttrNum> _myFruitAttrs;
	/// <summary>
	/// Level for which _myFruitAttrs was computed. It starts at 0, so the first read at any real
	/// level loads the table.
	/// </summary>
	private int cachedLevel;
	/// <summary>
	/// Sets the ROLE_Fruit red point when any fruit attribute can still take fruit the player owns.
	/// For example, with a limit of 10, 7 already used and 2 matching beads in the bag, the point
	/// turns on.
	/// </summary>
	private void _OnFruitRefresh(params object[] args)
	{
		// No limits at the current level means nothing can be eaten, so the point is cleared.
		if (myFruitAttrs == null || myFruitAttrs.Count <= 0) {
			ManagerTemplate<RedPointManager>.instance.updateRedPoint("ROLE_Fruit",0);
			return;
		}
		bool isShow = false;
		foreach (var attrNum in myFruitAttrs) {
			int alreadyUse = 0;
			int count = 0;
			if (fruitAttrsResp != null) {
				for (int i = 0; i < fruitAttrsResp.attrs.Length; i++) {
					NetProtocol.PlayerChangeInt64 p = fruitAttrsResp.attrs[i];
					// The server sends a numeric index. Its enum member name is compared with the
					// config's attr string, so the config strings must spell the enum names
					// exactly.
					PlayerProperty.IntPropertyUpdateType type = (PlayerProperty.IntPropertyUpdateType)p.index;
					string name = type.ToString ();
					if (name == attrNum.attr) {
						alreadyUse = (int)p.data;
						break;
					}
				}
			}
			var fruit = fruitGoodsTbl.data.Find (e => e.attr == attrNum.attr);
			if (fruit != null) {
				// Sums the totals of every Bead-type stack with the fruit's goods id, because the
				// same fruit may sit in several stacks.
				List<InvGameItem> items = ManagerTemplate<ItemManager>.instance.GetItemlistByType ((int)ItemManager.ItemType.Bead);
				for (int i = 0; i < items.Count; i++) {
					if (fruit.goodsId == items[i].miteminfo.goods_id) {
						count += items [i].miteminfo.total;
					}
				}
			}
			// isShow is overwritten on each attribute, but the loop stops at the first true, so
			// the result is true if any attribute qualifies.
			isShow = count > 0 && alreadyUse < attrNum.num;
			if (isShow) {
				break;
			}
		}
		ManagerTemplate<RedPointManager>.instance.updateRedPoint("ROLE_Fruit",isShow ? 1 : 0);
	}
	#endregion

	public string  GetDefaultIconUrl()
	{
		// Any sex value other than ConfigGroup.SEX_MAN selects the girl icon.
		CfgCareer tb = ManagerTemplate<PlayerManager>.instance.getCfgCareer(PlayerManager.me.career);
		string path = "HEAD2_" + (PlayerManager.me.sex == ConfigGroup.SEX_MAN ? tb.boyIcon  : tb.girlIcon);
		return path;
	}
	#region 吞噬/灵魂石红点

	/// <summary>
	/// Looks only at the response column whose column field equals partIndex. It is true when an
	/// open, empty cell has a mosaic config listing at least one gemstone subtype the backpack
	/// holds.
	/// </summary>
	public bool IsStoneRedPointShowByIndex(int partIndex) {
        if (nGemstoneInfoResp == null) {
            return false;
        }
        for (int i = 0; i < nGemstoneInfoResp.gemstone_column_info.Length; i++) {
            if (nGemstoneInfoResp.gemstone_column_info [i].column == partIndex) {
                GemstoneColumnInfo info = nGemstoneInfoResp.gemstone_column_info [i];
                for (int j = 0; j < info.cells.Length; j++) {
                    GemstoneCellInfo cellInfo = info.cells [j];
                    if (cellInfo.is_open == 1 && cellInfo.goods_id == 0) {
                        // The config is looked up by 1-based positions in the response arrays (i +
                        // 1, j + 1), not by the column field matched above.
                        GemstoneCellMosaicCfg gemgenStone = GetGenStoneCfg (i + 1, j + 1);//column,cell应该配表
                        if (gemgenStone != null) {
                            for (int k = 0; k < gemgenStone.gemstoneType.Count; k++) {
                                int sub_type = gemgenStone.gemstoneType [k].type;
                                int count = ManagerTemplate < ItemManager >.instance.GetItemListBySubtype (sub_type).Count;
                                if (count > 0) {
                                    return true;
                                } 
					
                            }
                        }
                    }
                }
            }
        }

        return false;
    }
    
    /// <summary>
    /// Public with optional args, so it serves as a handler for BACKPACK_UPDATE and
    /// BACKPACK_STORAGE_VIEW_RESET and is also called directly after level-ups and gemstone
    /// responses.
    /// </summary>
    public void _OnStoneRefresh(params object[] args)
    {
        bool isShow = IsStoneRedPointShow ();
        ManagerTemplate<RedPointManager>.instance.updateRedPoint("ROLE_STONE",isShow ? 1 : 0);
    }

    /// <summary>
    /// Runs the same test as IsStoneRedPointShowByIndex, but over every column, returning at the
    /// first fillable cell.
    /// </summary>
    private bool IsStoneRedPointShow() {
        if (nGemstoneInfoResp == null) {
            return false;
        }
        for (int i = 0; i < nGemstoneInfoResp.gemstone_column_info.Length; i++) {
            GemstoneColumnInfo info = nGemstoneInfoResp.gemstone_column_info [i];
            for (int j = 0; j < info.cells.Length; j++) {
                GemstoneCellInfo cellInfo = info.cells [j];
                if (cellInfo.is_open == 1 && cellInfo.goods_id == 0) {
                    GemstoneCellMosaicCfg gemgenStone = GetGenStoneCfg (i + 1, j + 1);//column,cell应该配表
                    if (gemgenStone != null) {
                        for (int k = 0; k < gemgenStone.gemstoneType.Count; k++) {
                            int sub_type = gemgenStone.gemstoneType [k].type;
                            int count = ManagerTemplate < ItemManager >.instance.GetItemListBySubtype (sub_type).Count;
                            if (count > 0) {
                                return true;
                            } 

                        }
                    }
                }
            }
        }
        return false;
    }
    #endregion



    private ReliveCostResp _nowReliveCast;
    /// <summary>
    /// Holds the last RELIVE_COST_RESP as received, and stays null until one arrives.
    /// </summary>
    public ReliveCostResp nowReliveCast {get{ return _nowReliveCast;}}
    #region 获取玩家果实信息 role info tianfu模块用
    private PlayerFruitAttrsResp _fruitAttrsResp;
    public PlayerFruitAttrsResp fruitAttrsResp {get { return _fruitAttrsResp; } }
    #endregion

    #region 获取玩家每日标记信息
    private DailyMaskResp _dailyMaskResp;
    public DailyMaskResp dailyMaskResp { get { return _dailyMaskResp; }}
    #endregion

    /// <summary>
    /// _MyStoneInfo routes each gemstone response here when show_sign is 0 and into
    /// nOtherGemstoneInfoResp otherwise. StoneTipsProperty picks between the two.
    /// </summary>
    public GemstoneInfoResp nGemstoneInfoResp;
    /// <summary>
    /// Set by PLAYER_STREN_RESP. _onNewStrengthResp then patches single locations in place.
    /// </summary>
    public PlayerStrenResp strenResp;
    public GemstoneInfoResp nOtherGemstoneInfoResp;

    /// <summary>
    /// Cached on the first GetMyAutoATKSkillCfg call and kept from then on.
    /// </summary>
    private AutoAtkSkillCfg _myAutoSkillCfg;
    /// <summary>
    /// Tick object created in initPlayerView and removed from the engine in OnDispose.
    /// </summary>
    private AutoRecoveryAction autoRecAction;

    /// <summary>
    /// 是否屏蔽周围玩家（if is ture only see family）
    /// </summary>
    private bool isFpsLow;

    /// <summary>
    /// FPS_REDUCE_LOW sets this flag. OnShowAround clears it, but only while isHiddleAround is
    /// true.
    /// </summary>
    public bool IsFpsLow
    {
        get { return isFpsLow; }
    }

    /// <summary>
    /// Server second before which OnHiddleAround will not show its tip again.
    /// </summary>
    private long lastHiddleAroundTime = 0;
    private bool isHiddleAround = false;
    /// <summary>
    /// Set from outside through this property. OnShowAround is the only place here that clears it.
    /// </summary>
    public bool IsHIddleAround
    {
        get { return isHiddleAround; }
        set { isHiddleAround = value; }
    }

    private bool isStopRender;
    /// <summary>
    /// STOP_RENDER_AROUND sets this flag, and only OnShowAround clears it.
    /// </summary>
    public bool IsStopRender
    {
        get { return isStopRender; }
    }

    #region 获取个人信息

    public void getPlayerInfo()
    {
        // Advances the loading screen before the request. The answer arrives in
        // _OnGetPlayerInfoComplete, which moves the bar further.
        LoadingData data = new LoadingData();
        data.desc = "\u8bf7\u6c42\u73a9\u5bb6\u4fe1\u606f";
        data.loadingValue = 0.65f;


        ((INotifier)Facade.Instance).SendNotification("LOADING_UPDATE_LOAD_STATIC", data);


        // The request has no body; the server answers with PLAYER_RESPONSE_PLAYER_INFO_RESP.
        ProtocolManager.instance.SendMessage(CommandCode.PLAYER_GET_PLAYER_INFO_REQ, null);
    }

    #endregion

    #region handle 13018(update interger property)
    /// <summary>
    /// Ensures the last-login role and server are recorded only once per manager lifetime.
    /// </summary>
    private bool isFirstGetMyInfo = true;
    /// <summary>
    /// Baseline for the honor gain shown by pkhonorChange.
    /// </summary>
    private int cachedPKHonor;

    /// <summary>
    /// args[0] is the result code, with 0 meaning success, and args[1] carries the response.
    /// </summary>
    void _OnGetPlayerInfoComplete(params object[] args)
    {
        LoadingData data = new LoadingData();
        data.desc = "\u8bf7\u6c42\u73a9\u5bb6\u4fe1\u606f\u6210\u529f";
        data.loadingValue = 0.7f;
        ((INotifier)Facade.Instance).SendNotification("LOADING_UPDATE_LOAD_STATIC", data);
        if ((int)args[0] == 0) {
            PlayerResponsePlayerInfoResp data2 = args [1] as PlayerResponsePlayerInfoResp;
            // The record must be replaced before submitRoleRole and initPlayerView, because both
            // read it through me.
            _playerDetail = data2.info;
            if (isCreateingRole)
            {
                // Runs only when the role was just created, so the createRole report carries the
                // real id from this response. Nothing here resets the flag.
                submitRoleRole("createRole");
            }
            initPlayerView ();
             
            StateMachine.Instance.Event("GetPlayerInfoSuc");
            EventManager.instance.DispatchEvent(EventManager.instance,"GET_HERO_INFO");
        }
        // Sits outside the success check. On a failed first response it records whatever the
        // current _playerDetail holds.
        if (isFirstGetMyInfo) {
            RoleSnapshot myLoginRoleData;
            myLoginRoleData = new RoleSnapshot ();
            myLoginRoleData.career = PlayerManager.me.career;
            // An explicit byte cast in C# wraps by default, so a level of 300 would be stored as
            // 44.
            myLoginRoleData.level = (byte)PlayerManager.me.lv;
            myLoginRoleData.sex = PlayerManager.me.sex;
            myLoginRoleData.user_id = PlayerManager.me.id;
            myLoginRoleData.user_name = PlayerManager.me.nick_name;

            SettingManager.instance.SetLastLoginRole (myLoginRoleData);

            SettingManager.instance.SetLastLoginServer(ManagerTemplate<PlayerManager>.instance.playerServerInfo);
            // Unity runs a started coroutine synchronously up to its first yield, so Save executes
            // during this call.
            ZALMERIOBaseEngine.instance.StartCoroutine (savePlayerInfo ());
            isFirstGetMyInfo = false;
        }
        // Resets the honor baseline to the full record, so the next pk_honor change is measured
        // from here.
        cachedPKHonor = me.pk_honor;
    }
    private IEnumerator savePlayerInfo()
    {
        SettingManager.instance.localDataManger.Save();
        yield return 0;
    }
    /// <summary>
    /// Updates for the local player change _playerDetail, notify registrations and refresh the
    /// hero's view. Updates for anyone else are applied only if that player has avatar data on the
    /// current map.
    /// </summary>
    void _OnUpdatePlayerStringProperty(params object[] args)
    {
        if ((int)args[0] == 0)
        {
            PlayerChangeAttributeForStringResp data = args[1] as PlayerChangeAttributeForStringResp;

            long id = data.obj_id;
            if (id == me.id)
            {
                UpdatePlayerStringProperty(data, _playerDetail);
                NolifyUpdateInfo(null, data.change_list);
                avatarData.PlayerView.UpdateViewInfo();
            }
            else
            {
                MapAvatarData avatarData = ManagerTemplate<MapSceneManager>.instance.getAvatarData(id);
                if (avatarData != null)
                {
                    UpdatePlayerStringProperty(data, avatarData.PlayerVO.playerInfo);
                    avatarData.PlayerView.UpdateViewInfo();
                }
            }
        }
    }
    public void ChangeMeName(string name)
    {
        heroVO.UpdateNickName(name);
    }
    /// <summary>
    /// For every UPDATE_PLAYER_INFO registration with a matching property list, it dispatches to
    /// that registration's context. It then broadcasts UPDATE_PLAYER_INFO on the manager itself.
    /// </summary>
    private void NolifyUpdateInfo(NetProtocol.PlayerChangeInt64[] changeInt = null, NetProtocol.PlayerChangeString[] changeStr = null)
    {
        // When nothing is registered the method returns here, so the manager-level broadcast at
        // the end is skipped too.
        if (gameEventNotifyList.Count == 0)
        {
            return;
        }
        if (changeInt != null)
        {
            for (int i = 0; i < gameEventNotifyList.Count; i++)
            {
                if (gameEventNotifyList[i].EventName == "UPDATE_PLAYER_INFO" && gameEventNotifyList[i].IntPropList != null)
                {
                    for (int j = 0; j < changeInt.Length; j++)
                    {
                        // The break limits each registration to one dispatch per call, even when
                        // several changed properties are in its list.
                        if (gameEventNotifyList[i].IntPropList.Contains((PlayerProperty.IntPropertyUpdateType)(int)(changeInt[j]).index))
                        {
                            EventManager.instance.DispatchEvent(gameEventNotifyList[i].EventContext, "UPDATE_PLAYER_INFO");
                            break;
                        }
                    }
                }
            }
        }
        if (changeStr != null)
        {
            for (int i = 0; i < gameEventNotifyList.Count; i++)
            {
                if (gameEventNotifyList[i].EventName == "UPDATE_PLAYER_INFO" && gameEventNotifyList[i].StrPropList != null)
                {
                    for (int j = 0; j < changeStr.Length; j++)
                    {
                        if (gameEventNotifyList[i].StrPropList.Contains((PlayerProperty.StringPropertyUpdateType)(int)(changeStr[j]).index))
                        {
                            EventManager.instance.DispatchEvent(gameEventNotifyList[i].EventContext, "UPDATE_PLAYER_INFO");
                            break;
                        }
                    }
                }
            }
        }
        // Sent after the per-context dispatches, whenever at least one registration exists.
        EventManager.instance.DispatchEvent(ManagerTemplate<PlayerManager>.instance, "UPDATE_PLAYER_INFO");
    }

    /// <summary>
    /// Clears the isNotify flag on every registration.
    /// </summary>
    private void resetGameEvenetNotify()
    {
        for (int i = 0; i < gameEventNotifyList.Count; i++)
        {
            gameEventNotifyList[i].isNotify = false;
        }
    }

    /// <summary>
    /// Maps each change index to its enum member name and writes the new string into the
    /// PlayerAllInfo field of that name. Enum names must therefore match field names. An unknown
    /// name is logged and skipped, and the remaining entries are still applied.
    /// </summary>
    private void UpdatePlayerStringProperty(NetProtocol.PlayerChangeAttributeForStringResp packData, NetProtocol.PlayerAllInfo playerInfo)
    {
        for (int i = 0; i < packData.change_list.Length; ++i)
        {
            NetProtocol.PlayerChangeString property = packData.change_list[i];

            PlayerProperty.StringPropertyUpdateType updateType = (PlayerProperty.StringPropertyUpdateType)property.index;

            Type infoPlayerType = playerInfo.GetType();
            FieldInfo targetField = infoPlayerType.GetField(updateType.ToString());

            if (targetField != null)
            {
                targetField.SetValue(playerInfo, property.data);
            }
            else
            {
                JZLog.LogError("PlayerManager UpdatePlayer  String  Property type not exist!  property.index: " + property.index);
            }
        }
    }
    #endregion

    #region public function
    public bool CheckCareer(short realCareer)
    {
        // Config items with the unlimited career pass for everyone.
        return realCareer == ConfigGroup.CAREER_UNLIMITED || realCareer == me.career;
    }
    /// <summary>
    /// Reads a PlayerAllInfo field by name through reflection and returns default(T) for an unknown
    /// name. The final cast unboxes, so T must be the field's exact type: asking for int from a
    /// short field throws InvalidCastException.
    /// </summary>
    public T GetProperty<T>(string field)
    {
        //通过反射取得该属性的类型
        var info = _type.GetField(field);
        if (info == null)
            return default(T);// 如果该类不包含此项
        return (T)info.GetValue(_playerDetail);

    }

    /// <summary>
    /// An unknown field name is ignored. FieldInfo.SetValue throws ArgumentException when the
    /// value's type cannot be stored in the field.
    /// </summary>
    public void SetProperty<T>(string field, T value)
    {

        var info = _type.GetField(field);
        if (info == null)
            return;
        info.SetValue(_playerDetail, value);

    }
    #endregion
    #region PK荣誉
    //protocol:13019 (自己杀人) flashout:navigationTips
    private void _pkHonorKillResp(params object[] args)
    {
            // The result code is not checked; a response of another type makes the cast yield null
            // and nothing is shown. If no duke config exists for the level, the tip shows the
            // prefix with an empty name.
            PkHonorKillResp _pkHonorKillResp = args[1] as PkHonorKillResp;
            if (_pkHonorKillResp != null)
            {
                string ss = string.Empty;
                CfgDuke playerDuke = ManagerTemplate<DukeManager>.instance.GetDukeCfgByLevel(_pkHonorKillResp.lv);
                if (playerDuke != null)
                {
                    ss = playerDuke.name;
                }
                ((INotifier)Facade.Instance).SendNotification("SHOW_HEAD_TEXT_TIPS", ColorConst.colorString07 + "荣誉击杀：" + ss);
            }

    }
    #endregion

    private void _OnUpdatePlayerIntProperty(params object[] args)
	{
		if ((int)args[0] == 0)
		{
			PlayerChangeAttributeForInt64Resp data = args[1] as PlayerChangeAttributeForInt64Resp;
			long id = data.obj_id;
			// HP and coin are captured before the deltas are written, so the switch below can
			// compare old and new values.
			int oldHp = me.hp;
            int cacheCoin = me.coin;
			if (id == me.id)
			{
				// Every field is written first and events fire afterwards, so listeners see the
				// complete new state.
				UpdatePlayerIntProperty(data, _playerDetail);
				foreach (var p in data.change_list)
				{
				
					switch ((PlayerProperty.IntPropertyUpdateType)p.index)
					{
						case PlayerProperty.IntPropertyUpdateType.hp:
							// Only a drop in HP triggers the throttled auto-recovery check.
							// Healing does not trigger it.
							if (oldHp > me.hp)
							{
								UpdateAutoRecovery();
							}
							break;
						case PlayerProperty.IntPropertyUpdateType.hp_lim:
							if (PlayerView != null)
							{
								PlayerView.UpdateBlood();
							}
							break;
						case PlayerProperty.IntPropertyUpdateType.mp:
							// An MP change also goes through UpdateAutoRecovery, with the same
							// fortress-scene and three-second checks.
							UpdateAutoRecovery();
							break;
						// The position of default among the labels does not matter in C#; it still
						// catches only unlisted properties.
						default:
							break;
						case PlayerProperty.IntPropertyUpdateType.anger:
							EventManager.instance.DispatchEvent(EventManager.instance,"UPDATE_ANGLE");
							break;
						case PlayerProperty.IntPropertyUpdateType.duke_lv:
                            EventManager.instance.DispatchEvent(EventManager.instance, "REFRESH_CHOOSED_DUKE", me.duke_lv, true);
							break;
						case PlayerProperty.IntPropertyUpdateType.pk_honor:
							pkhonorChange();
							break;
						case PlayerProperty.IntPropertyUpdateType.vip:
						case PlayerProperty.IntPropertyUpdateType.vip_exp:
							{
								EventManager.instance.DispatchEvent(ManagerTemplate<PlayerManager>.instance, "UPDATE_PLAYER_INFO_VIP");
							}
							break;
                        case PlayerProperty.IntPropertyUpdateType.coin:
                            {
                                // The event carries the signed change. Going from 500 to 350
                                // dispatches -150, and an unchanged value dispatches nothing.
                                if (cacheCoin != me.coin)
                                {
                                    EventManager.instance.DispatchEvent(ManagerTemplate<PlayerManager>.instance, "PLAYER_COIN_CHANGE", me.coin - cacheCoin);
                                }
                                break;
                            }
                            case PlayerProperty.IntPropertyUpdateType.gold:
                            {
                                EventManager.instance.DispatchEvent(ManagerTemplate<PlayerManager>.instance, "PLAYER_GOLD_CHANGE");
                                break;
                            }
						case PlayerProperty.IntPropertyUpdateType.guild_id:
							{
								EventManager.instance.DispatchEvent(ManagerTemplate<GuildManager>.instance, "GUILD_CHANGE");
							}
							break;
						case PlayerProperty.IntPropertyUpdateType.lv:
							{
                                // A level-up is reported to the SDK and also re-evaluates the
                                // stone red point, since cell configs can depend on the new level.
                                submitRoleRole("levelUp");
                                _OnStoneRefresh();
                                EventManager.instance.DispatchEvent(EventManager.instance, "UPDATE_PLAYER_LV");
							}
							break;
						case PlayerProperty.IntPropertyUpdateType.god_armor:
							Facade.Instance.SendNotification("RARE_WEAR_SUIPI_COMP");
							break;
						case PlayerProperty.IntPropertyUpdateType.inner_value:
							EventManager.instance.DispatchEvent(ManagerTemplate<PlayerManager>.instance, "INNER_EXCHANGE_SUCCEED");
							break;
						case PlayerProperty.IntPropertyUpdateType.inner_lv:
							EventManager.instance.DispatchEvent(ManagerTemplate<PlayerManager>.instance, "INNER_LEVEL_UP_SUCCEED");
							break;
					}
				}
				// Only int changes are passed, so registrations with just a string list are not
				// woken here.
				NolifyUpdateInfo(data.change_list,null);
			    if (avatarData != null)
			    {
			        avatarData.PlayerView.UpdateViewInfo();
			    }
				// Sent after every int update for the local player, whichever properties changed.
				EventManager.instance.DispatchEvent(ManagerTemplate<PlayerManager>.instance, "ROLE_PROPERTY");
			}
			else
			{
				// Other players only get their fields and view updated; no events are raised for
				// them.
				MapAvatarData avatarData = ManagerTemplate<MapSceneManager>.instance.getAvatarData(id);
				if (avatarData != null)
				{
					UpdatePlayerIntProperty(data, avatarData.PlayerVO.playerInfo);
					avatarData.PlayerView.UpdateViewInfo();
				}
			}
		}
	}

	/// <summary>
	/// Shows the honor gained since the last baseline and then moves the baseline. Going from 120
	/// to 150 shows 30, and a loss shows a negative number.
	/// </summary>
	private void pkhonorChange()
	{
		EventManager.instance.DispatchEvent(EventManager.instance,"REFRESH_REDPOINT_DUKE");
		int ss = me.pk_honor - cachedPKHonor;
		((INotifier)Facade.Instance).SendNotification("SHOW_HEAD_TEXT_TIPS", ColorConst.colorStringC + "荣誉获取：" + ss.ToString());
		cachedPKHonor = me.pk_honor;
	}

	/// <summary>
	/// The server sends every value as a long. Each one is narrowed to the target field's type with
	/// an unchecked cast, so 300 written into a byte field becomes 44. Unknown field names are
	/// skipped silently, while unsupported field types are logged. A null target changes nothing.
	/// </summary>
	private void UpdatePlayerIntProperty(NetProtocol.PlayerChangeAttributeForInt64Resp updateData, NetProtocol.PlayerAllInfo updateTarget)
	{
		PlayerProperty.IntPropertyUpdateType updateType = PlayerProperty.IntPropertyUpdateType.None;
		if (updateTarget != null)
		{
			for (int i = 0; i < updateData.change_list.Length; ++i)
			{
				NetProtocol.PlayerChangeInt64 property = updateData.change_list[i];

				updateType = (PlayerProperty.IntPropertyUpdateType)property.index;

				Type infoType = updateTarget.GetType();
				FieldInfo targetField = infoType.GetField(updateType.ToString());
				if (targetField == null)
				{
					continue;
				}

				Type fieldType = targetField.FieldType;


				if (fieldType == typeof(byte))
				{
					targetField.SetValue(updateTarget, (byte)property.data);
				}
				else if (fieldType == typeof(Int16))
				{
					targetField.SetValue(updateTarget, (Int16)property.data);
				}
				else if (fieldType == typeof(Int32))
				{
					targetField.SetValue(updateTarget, (Int32)property.data);
				}
				else if (fieldType == typeof(Int64))
				{
					targetField.SetValue(updateTarget, property.data);
				}
				else
				{
					JZLog.LogError("PlayerManager UpdatePlayer  Int  Property type not exist!");
				}
			}
		}
	}
	/// <summary>
	/// Set by initPlayerView. The static PlayerVO and PlayerView accessors and most hero operations
	/// reach the hero through it.
	/// </summary>
	private MapAvatarData _avatarData;
	public MapAvatarData avatarData
	{
		get{ return _avatarData;}
		set{ _avatarData = value;}
	}

	private void initPlayerView()
	{
	    // The hero view comes from the pool and stays inactive until something else activates it.
	    _playerView = Pool.Get(ResConfig.MAP_PLAYER_VIEW);
        _playerView.SetActive(false);

		#region //寻路相关设置
		// PlayerNavigation is assigned only here, so MoveToPosition needs the view to have been
		// built.
		PlayerNavigation = _playerView.AddComponent<NavigationAgentComponent>();
		#endregion

        _playerView.AddComponent<FightStateWathcher>();
		playerView.GetComponent<BoxCollider>().size = new Vector3(0, 0, 0);
	    _heroVO = _playerView.GetComponent<PlayerVO>();
	    // Initialises from me, which _OnGetPlayerInfoComplete has just replaced with the server
	    // record.
	    _heroVO.InitData(me);
      
		avatarData = MapAvatarData.CreateAvatarData(_heroVO, _playerView,isHero:true );
		// Registering with MapAvatarManager lets map-wide avatar lookups include the hero.
		ManagerTemplate<MapAvatarManager>.instance.addAvatarData(avatarData);

        playerView = _playerView;
        playerView.name = "Hero2D";

        autoRecAction = new AutoRecoveryAction();
	    // Registers the auto-recovery action with the engine's tick list. OnDispose removes it
	    // again.
	    ZALMERIOBaseEngine.AddTickObject(autoRecAction);
    }

    #region 同步玩家行为

    #region 玩家状态
    /// <summary>
    /// 英雄死亡
    /// </summary>
    /// <returns></returns>
    public bool isDeaded()
    {
        // Also true at exactly 0 HP.
        return PlayerVO.curHP <= 0;
    }

    public bool isPlayerDisabled()
    {
        return 	PlayerVO.buffVO.HasDisableBuff();
    }

    public bool isAttaking()
    {
        // With no animation controller the hero reports not attacking, while isIdel reports idle,
        // so a hero without a view counts as idle.
        if (HeroAniContrl == null)
        {
            return false;
        }
        return HeroAniContrl.actionStatus == PlayerAniConifg.actionStatus.ATTACK;
    }

    public bool isIdel()
    {
        if (HeroAniContrl == null)
        {
            return true;
        }
        return HeroAniContrl.actionStatus == PlayerAniConifg.actionStatus.IDEL;
    }

    public PlayerAniConifg.directionStatus GetPlayerDirection()
    {
        return HeroAniContrl.directionStatus;
    }

    public void MoveToPosition(Vector2 toPos)
    {
        // The int casts truncate toward zero, so (12.7, 3.2) moves to grid node (12, 3).
        MoveToPosition ((int)toPos.x, (int)toPos.y);
    }

	NavigationAgentComponent PlayerNavigation;
	internal void MoveToPosition(int gridX, int gridY)
    {
		PlayerNavigation.MoveToNode(new Vector2(gridX, gridY), float.MaxValue);
    }

    internal void CancelMove()
    {
		// Safe to call before initPlayerView; it does nothing while no navigation component
		// exists.
		if (PlayerNavigation != null)
			PlayerNavigation.CancelActiveRequest();
    }

    internal bool isMe(long id , PlayerData.PlayerType type)
    {
        // Both the id and the Player type must match, so a mount or escort car carrying the
        // player's id is not "me".
        if (me == null)
        {
            return false;
        }
        return me.id == id && type == PlayerData.PlayerType.Player;
    }

    public bool isMe(PlayerVO vo)
    {
        if (vo == null)
        {
            return false;
        }
        return isMe(vo.playerID,vo.type);
    }

    public AutoAtkSkillCfg GetMyAutoATKSkillCfg()
    {
        // The config is looked up once and cached, so a later career change is not picked up.
        if (_myAutoSkillCfg == null)
        {
            _myAutoSkillCfg = _autoATKSkilltpl.data.Find(e => e.career == me.career);
        }
        return _myAutoSkillCfg;
    }

    public Buffcfg GetBuffCfg(long id)
    {
        // Returns null both when the buff table is missing and when no row has this id.
        if (_bufftpl == null)
        {
            return null;
        }
        return _bufftpl.data.Find(e => e.id == id);
    }

    public Playerlvcfg GetPlayerlvCfg(int level, int career)
    {
        return _playerlvtpl.data.Find(e => e.level == level && e.career == career);
    }

    public Powercfg GetPowerCfg(string type, int career)
    {
        // Unlimited-career requests are served from the warrior rows.
        int _career = career == ConfigGroup.CAREER_UNLIMITED ? ConfigGroup.CAREER_WARRIOR : career;
        return _powtpl.data.Find(e => e.propertyname == type && e.career == _career);
    }

    public FunctionOpenCfg GetFuncOpenCfg(int id)
    {
        return _funcOpentpl.data.Find(e => e.id == id);
    }

    public int GetFmOpenLv(int id)
    {
        // Only an "up_lv" open condition yields a level, parsed from fmOpenAtom; int.Parse throws
        // if that text is not a number. Any other way to open, or a missing config, gives 0.
        int lv = 0;
        FunctionOpenCfg functionOpen = GetFuncOpenCfg(id);
        if (functionOpen != null)
        {
            FmOpenCond note = functionOpen.fmOpenCond;
            if (note != null)
            {
                if (note.fmOpenWay == "up_lv")
                {
                    lv = int.Parse(note.fmOpenAtom);
                }
            }
        }
        return lv;
    }

    /// <summary>
    /// 包括对地图的压制的处理
    /// </summary>
    /// <param name="playerPos"></param>
    /// <returns></returns>
    public  bool IsInHeroSightArea(Vector2 playerPos)
    {
		// Uses Manhattan distance, strictly below sightArea. A player 20 cells across and 9 up
		// (29) is in sight, but 20 and 10 (30) is not.
		Vector2 heroPos = PlayerVO.curGridPos;
		float offsetX = Mathf.Abs(heroPos.x - playerPos.x);
		float offsetY = Mathf.Abs(PlayerVO.curGridPos.y - playerPos.y);
		return (offsetX + offsetY) < sightArea;
    }

    public bool IsInHeroSightArea(int posx,int posy)
    {
        Vector2 pos = new Vector2(posx, posy);
        return IsInHeroSightArea(pos);
    }

	#endregion

	/// <summary>
	/// 正方形〈其实是支取了正负方向上应该是个菱形）的可视区
	/// </summary>
	/// <param name="pos">点坐标</param>
	/// <param name="range">半径</param>
	/// <returns></returns>
	public bool IsInHeroRound(Vector2 pos, int range)
	{
		// Builds an axis-aligned box of side 2 * range from the hero's lower-left corner. Clamping
		// at 0 moves the box's origin but keeps its size. With the hero at (3, 10) and range 5,
		// left becomes 0 and down 5, so the box spans x 0 to 10 and y 5 to 15.
		Vector2 ppos = PlayerVO.curGridPos;
		float left = Mathf.Max(0, ppos.x - range);
		float down = Mathf.Max(0, ppos.y - range);
		Rect rect = new Rect(left, down, range * 2, range * 2);
		return rect.Contains (pos);
	}

    /// <summary>
    /// Last destination sent to the server. Vector2.zero means nothing has been sent since scene
    /// entry or reset, and suppresses the safe-area tips for the first move. LastSynTime is
    /// recorded but not read here.
    /// </summary>
    Vector2 LastSynPos = Vector2.zero;
    long LastSynTime = 0;
    bool LastSynIsStop = false;
    public void SynPlayerMove(Vector2 toPos,bool IsStop,bool isSnyStopDirection = false)
    {
        // Nothing is sent while a scene change is in progress or no path grid is loaded.
        if (MapSceneManager.IsChangingScene || MapSceneManager.PathGrid == null){
            return;
        }
        // A request goes out only when the destination or the stop flag changes, or when a
        // direction-only sync is forced, so repeated calls with the same state are free.
        if (LastSynPos != toPos || LastSynIsStop != IsStop || isSnyStopDirection)
        {
			// Refreshes the hero's current grid node from its transform before sending, so the
			// model matches what is on screen.
			avatarData.PlayerVO.curGridPos = MapSceneManager.PathGrid.GetNode(avatarData.AvatarView.transform.position);
			int newIndex = MapSceneManager.PathGrid.GetIndex((int)toPos.x, (int)toPos.y);
			if(MapSceneManager.PathGrid.IsNodeBlocked(newIndex))
			{
				// Returns before LastSynPos is updated, so a later call with the same blocked
				// target is checked again instead of being treated as already sent.
				return;
			}

			//行走动作的安全区提示
			if (LastSynPos != Vector2.zero && MapSceneManager.MapGridComponent.PathGrid.IsInSafeArea((int)toPos.x, (int)toPos.y))
			{
				if(!MapSceneManager.MapGridComponent.PathGrid.IsInSafeArea((int)LastSynPos.x, (int)LastSynPos.y))
				{
					TipsManager.ShowTip(291);
					// Daily-mask bit 1 gates the swipe hint. It is shown in the main city at most
					// once until the server mask is reset.
					if (!ManagerTemplate<PlayerManager>.instance.isSetDailyMask(1) && MapSceneManager.curMapID == ManagerTemplate<MapSceneManager>.instance.MainCityId)
					{
						Facade.Instance.SendNotification("ShowSwipeTips", true);
						ManagerTemplate<PlayerManager>.instance.SetDailyMask(1);
					}
				}
			}
			else if(LastSynPos != Vector2.zero && MapSceneManager.MapGridComponent.PathGrid.IsInSafeArea((int)LastSynPos.x, (int)LastSynPos.y))
			{
				TipsManager.ShowTip(288);
			}
            LastSynPos = toPos;
            LastSynIsStop = IsStop;
            // Uses the local clock, unlike the other timers here, which use server seconds.
            LastSynTime = System.DateTime.Now.Ticks;

            MapPlayerMoveReq data = new MapPlayerMoveReq();
			data.direction =(byte) avatarData.PlayerView.GetDirectionState();
            // Positions are sent as shorts.
            data.pos_x = (short)toPos.x;
            data.pos_y = (short)toPos.y;
            // Mode 0 marks a stop and 1 marks continued movement.
            data.mode = IsStop ? (byte)0 : (byte)1;
			
			//同步玩家移动  
            ProtocolManager.instance.SendMessage(CommandCode.MAP_PLAYER_MOVE_REQ, data);


            ManagerTemplate<NewActivityManager>.instance.ShowTreasureTips();

            if (IsStop)
            {
                // Item pickup is checked only where the hero stops.
                ManagerTemplate<MapItemManager>.instance.CheckPickItem(toPos);
            }
        }
    }

    /// <summary>
    /// The server's move response is a position correction; the result code is not checked.
    /// </summary>
    void _OnFixPlayerPos(params object[] args)
    {
        MapPlayerMoveResp data = args[1] as MapPlayerMoveResp;
        _OnFixPlayerPos(data);
    }

    private void _OnFixPlayerPos(NetProtocol.MapPlayerMoveResp data)
    {
        // Active navigation is cancelled first so the agent does not keep walking from the old
        // position.
        CancelMove();
        ManagerTemplate<PlayerManager>.instance.avatarData.PlayerVO.curGridPos = new Vector2(data.pos_x, data.pos_y);
        ManagerTemplate<PlayerManager>.instance.avatarData.PlayerVO.toGridPos = new Vector2(data.pos_x, data.pos_y);
        ManagerTemplate<PlayerManager>.instance.avatarData.AvatarView.StopMove();
        // Both grid fields and the world transform are snapped, so the client model and the
        // visible hero agree with the server.
        ManagerTemplate<PlayerManager>.instance.avatarData.AvatarView.transform.position = MapSceneManager.PathGrid.GetPathNodePos(data.pos_x, data.pos_y);
        ManagerTemplate<NewActivityManager>.instance.ShowTreasureTips();
    }
    #endregion

    #region buff related
    /// <summary>
    /// Runs on SCENE_ENTERED and restarts one buff-effect tick object for each active buff, because
    /// effects are rebuilt per scene.
    /// </summary>
    private void OnSceneLoaded(params object[] args)
    {
        List<BuffData> buffList = PlayerVO.buffVO.getBuffList();
        foreach(BuffData bd in buffList)
        {
            ZALMERIOBaseEngine.AddTickObject(new BuffEffectAtion(avatarData,bd.info));
        }

        // Clearing the last sync makes the first move in the new scene always send and skip the
        // safe-area tips.
        LastSynPos = Vector2.zero;
        // A player entering a scene dead sends a relive request of type 2.
        if (me.hp == 0)
        {
            PlayerReliveReq reliveData = new PlayerReliveReq();
            reliveData.relive_type = 2;
            ProtocolManager.instance.SendMessage(CommandCode.PLAYER_RELIVE_REQ, reliveData);
        }
        if (ChangeScenecallBack != null)
        {
            ChangeScenecallBack();
            // Cleared after the call so each ChangeScene callback runs only once.
            ChangeScenecallBack = null;
        }
    }

    private void _OnPlayerBuffChange(params object[] args)
    {
        if ((int)args[0] == 0)
        {
            PlayerBuffChangeResp data = args[1] as PlayerBuffChangeResp;
            for(int i=0;i<data.buff_info.Length;i++)
            {
                PlayerBuffInfo info = data.buff_info[i];
                // change_cause 1 adds a buff with its config and visual effect, and 2 updates an
                // existing one. Any other cause is ignored.
                switch(data.change_cause)
                {
                    case 1:
                        {
								
                        Buffcfg buffcfg = GetBuffCfg(info.buffcid);
                        PlayerVO.buffVO.addBuff(info.buffid, info, buffcfg);
                            ManagerTemplate<MapBuffItemManager>.instance.ShowBuffEffect(avatarData, buffcfg, info);
                    break;
                        }
                    case 2:
                PlayerVO.buffVO.updateBuff(info.buffid, info);
                        break;
                }
            }

            if (avatarData != null)
            {
                PlayerView.UpdateBuffViewEffect();
            }
            PlayerView.UpdatePlayerName();
            EventManager.instance.DispatchEvent(ManagerTemplate<PlayerManager>.instance, "TOWN_BUFF_UPDATE");
        }
    }

    private void _OnPlayerBuffDel(params object[] args)
    {
        if ((int)args[0] == 0)
        {
            PlayerBuffDelResp data = args[1] as PlayerBuffDelResp;
            // Detects the moment the last skill-disabling buff goes away. The check is repeated
            // after each removal only while such a buff is still present. For example, with two
            // disabling buffs both removed, the first pass leaves isLastDisable false and the
            // second sets it true. With none present at the start, PLAYER_SOBER is never sent.
            bool isDisableBuff = PlayerVO.buffVO.HasDisableSkillBuff();
            bool isLastDisable = false;
            foreach(long buffid in data.buffid)
            {
                PlayerVO.buffVO.removeBuff(buffid);
                if (isDisableBuff)
                {
                    isDisableBuff = PlayerVO.buffVO.HasDisableSkillBuff();
                    isLastDisable = !isDisableBuff;
                }
            }
            avatarData.PlayerView.UpdateBuffViewEffect();
            if (isLastDisable)
            {
                EventManager.instance.DispatchEvent(ManagerTemplate<PlayerManager>.instance, "PLAYER_SOBER");
            }
            EventManager.instance.DispatchEvent(ManagerTemplate<PlayerManager>.instance, "TOWN_BUFF_UPDATE");
        }
    }

    public List<BuffData> MyBuff()
    {
        return PlayerVO.buffVO.getBuffList();
    }
    #endregion
    #region 面板列表
    public List<string> strBuf = new List<string>(); 

	/// <summary>
	/// Uses the first mail entry in the owned list to tell the mail button whether it has notices.
	/// </summary>
	public void isMailShowingRedPoint()
	{
		foreach(var pid in ownpanellist)
		{
			if(pid.id == (uint)MenuConfig.MENU_MAIL)
			{
                EventManager.instance.DispatchEvent(EventManager.instance, "UPDATE_BTN_MAIL_STATUS", pid.notice > 0);
		        break;
			}
		}
	}

    private void FunctionOpenHandle(PanelId panelId)
    {
        // Shows the fight-mode guide when the PVP panel opens for the first time in this session.
        if (panelId.id == (uint)MenuConfig.MENU_PVP && IsNewOpenFunction(panelId))
        {
            SettingManager.instance.uisettingData.ChangeToFightModeShowingId = TipsManager.GuideChangeFightModeTipsIdOne;
            EventManager.instance.DispatchEvent(SettingManager.instance, "GUIDE_HINT_EVENT", TownUI.GuideType.ChangeToFightMode);
        }
    }

    /// <summary>
    /// Nothing counts as new on the first panel list. After that, an entry is new only if its id
    /// has never been stored in mDirPanelResp and its status is 1.
    /// </summary>
    private bool IsNewOpenFunction(PanelId panelId)
    {
        bool isNewOpenFunc = true;
        if (_isFirstReceivePanelList)
        {
            isNewOpenFunc = false;
        }
        else
        {
            if (mDirPanelResp.ContainsKey(panelId.id))
            {
                isNewOpenFunc = false;
            }
            if (panelId.status != 1)
            {
                isNewOpenFunc = false;
            }
        }
        return isNewOpenFunc;
    }

    /// <summary>
    /// True until the first non-empty successful panel response has been fully handled. OnInit
    /// resets it.
    /// </summary>
    bool _isFirstReceivePanelList = true;
	/// <summary>
	/// Merges a panel-open response into the owned lists, raises open events for ids never seen
	/// before, then refreshes red points and function hints.
	/// </summary>
	private void _OnGetPanelList(params object[] args)
    {
		if ((int)args[0] == 0)
        {
            PanelOpenResp data = args[1] as NetProtocol.PanelOpenResp;
            // An empty list is ignored completely, so no events fire and the first-list flags stay
            // set.
            if (data == null || data.panel_id_list.Length == 0)
            {
                return;
            }
            for (int i = 0; i < data.panel_id_list.Length; ++i)
			{
                PanelId panelId = data.panel_id_list[i];
                // Must run before the id is stored below, because IsNewOpenFunction treats any
                // stored id as already known.
                FunctionOpenHandle(panelId);
                mDirPanelResp[panelId.id] = panelId;
				if(panelId.id == (uint)MenuConfig.MENU_EATHEVIL && panelId.notice != 2)
				{
					EventManager.instance.DispatchEvent (EventManager.instance, "ShowDailyEscortInformationInTask",ManagerTemplate<EscortManager>.instance.OpendDailyEscort_info,true);
				}
				else if(panelId.id == (uint)MenuConfig.ESCORT_COMMON && panelId.notice != 2)
				{
					EventManager.instance.DispatchEvent (EventManager.instance, "ShowDailyEscortCommonInTask",ManagerTemplate<EscortManager>.instance.OpendDailyEscort_common,true);

				}
			}
            List<PanelId> ownPanelList = new List<PanelId>(data.panel_id_list);
            if (isFirstOwnPanelList)
			{
				// The first list becomes ownpanellist, and oldOwnPanelList gets a separate copy so
				// later additions to one do not appear in the other. No open events fire for the
				// first list.
				ownpanellist = ownPanelList;
				oldOwnPanelList = new List<PanelId> (data.panel_id_list);
                isFirstOwnPanelList = false;
            }
            else
			{
				//insert
				foreach (PanelId pid in ownPanelList)
				{
					// A known id is replaced in place: the new entry is inserted at the old
					// position and the shifted old entry removed. For [A, B, C] with an update to
					// B at index 1, the list goes to [A, B', B, C], then [A, B', C]. Unknown ids
					// are appended.
					int index = ownpanellist.FindIndex(e => e.id == pid.id);
					if (index == -1)
					{
						ownpanellist.Add(pid);
					}
					else
					{
						ownpanellist.Insert(index, pid);
						ownpanellist.RemoveAt(index+1);
					}
					// Ids never seen before are recorded and announced through TOWN_PANLE_FUN_OPEN
					// exactly once.
					if(oldOwnPanelList.Find(e=>e.id == pid.id) == null)
					{
						oldOwnPanelList.Add (pid);
						EventManager.instance.DispatchEvent(ManagerTemplate<PlayerManager>.instance,"TOWN_PANLE_FUN_OPEN",pid); 
					}

				}
            }
			EventManager.instance.DispatchEvent(ManagerTemplate<PlayerManager>.instance, "PLAYER_GET_OWN_FUNC_LIST");
            ManagerTemplate<UIManager>.instance.NextFunction();
            foreach (PanelId pid in ownpanellist)
			{
				// Entries with notice 255, or ids listed in mOpenList, keep their red-point nodes
				// untouched.
				if(pid.notice != 255 && !mOpenList.Contains(pid.id))
				{
					RedPointNode n = ManagerTemplate<RedPointManager>.instance.updateFuncUnitNode(pid.id,pid.notice, false);
                if (n != null)
                {
                    n.active = true;
                }
                if (pid.id == (uint)MenuConfig.MENU_MAIL)
                    {
                        EventManager.instance.DispatchEvent(EventManager.instance, "UPDATE_BTN_MAIL_STATUS", pid.notice > 0);
				}
				}
            }

			ManagerTemplate<UIManager>.instance.UpdateAllFunctionHint();
            // Flipped only at the end, so the whole first response is treated as initial state.
            _isFirstReceivePanelList = false;
        }
    }

    public bool CheckOwnFunction(int functionid)
    {
        // Searches the merged owned list, which holds the latest entry per id.
        PanelId panel = ownpanellist.Find(e => e.id == functionid);
        if (panel != null)
        {
            return true;
        }
        return false;
    }

	public bool OwnedFunction(int functionId)
	{
		foreach (var pid in oldOwnPanelList) 
		{
			if (pid.id == functionId) 
			{
				return true;
			}
		}
		return false;
	}
    #endregion

    #region 获取玩家属性
    /// <summary>
    /// Valid only after initPlayerView has set avatarData; both accessors read through it without a
    /// null check.
    /// </summary>
    public static PlayerVO PlayerVO
    {
        get
        {
            return ManagerTemplate<PlayerManager>.instance.avatarData.PlayerVO;
        }
    }

    public static PlayerView PlayerView
    {
        get
        {
            return ManagerTemplate<PlayerManager>.instance.avatarData.PlayerView;
        }
    }

	/// <summary>
	/// 提供静态访问player的入口
	/// </summary>
	public static NetProtocol.PlayerAllInfo me {
		// Null only before the shared instance exists. After OnInit it returns at least the empty
		// PlayerAllInfo created there.
		get {
			return instance == null ? null : instance.player;
		}
	}
	
	public PlayerManager()
    {
    }
    protected override void OnInit()
    {
		FightPowerView.cachedLastPower = 0;
        SetDisposeOrder(100);
        // An empty record is created up front, so me and the reflection helpers work before the
        // server's info arrives.
        _playerDetail = new NetProtocol.PlayerAllInfo();
        _type = _playerDetail.GetType();
        #region tbl init
        _autoATKSkilltpl = ConfigDataManage.getInstance().AutoAtkSkillCfgTbl;
        
        _bufftpl = ConfigDataManage.getInstance().BuffcfgTbl;

        dataCareerTbl = ConfigDataManage.getInstance().DataCareerTbl;

        _playerlvtpl = ConfigDataManage.getInstance().PlayerlvcfgTbl;
        _powtpl = ConfigDataManage.getInstance().PowercfgTbl;
        _funcOpentpl = ConfigDataManage.getInstance().FunctionOpenCfgTbl;
        nCfgGemstoneCellMosaicTbl = ConfigDataManage.getInstance().CfgGemstoneCellMosaicTbl;
        nCfgGemstoneColumnTbl = ConfigDataManage.getInstance().CfgGemstoneColumnTbl;
        _newStrengthenTbl = ConfigDataManage.getInstance().CfgNewStrengthenTbl;
        _fruitLimitTbl = ConfigDataManage.getInstance().FruitLimitDataTbl;
		_fruitGoodsTbl = ConfigDataManage.getInstance().FruitAttrGoodsDataTbl;

        _dataInnerTbl = ConfigDataManage.getInstance().DataInnerTbl;
        _innerExchangeDataTbl = ConfigDataManage.getInstance().InnerExchangeDataTbl;
        #endregion
        #region  handle protocol register
        // Each registration here has a matching removal in OnDispose, which keeps handlers from
        // firing on a disposed manager.
        ProtocolManager.instance.AddProtocolListent(CommandCode.PLAYER_RESPONSE_PLAYER_INFO_RESP, _OnGetPlayerInfoComplete);
        ProtocolManager.instance.AddProtocolListent(CommandCode.PLAYER_CHANGE_ATTRIBUTE_FOR_INT64_RESP, _OnUpdatePlayerIntProperty);
        ProtocolManager.instance.AddProtocolListent(CommandCode.PLAYER_CHANGE_ATTRIBUTE_FOR_STRING_RESP, _OnUpdatePlayerStringProperty);
        ProtocolManager.instance.AddProtocolListent(CommandCode.PLAYER_GET_OTHER_PLAYER_INFO_RESP, _OnGetOtherPlayerInfoResp);
        ProtocolManager.instance.AddProtocolListent(CommandCode.PANEL_OPEN_RESP , _OnGetPanelList);
        ProtocolManager.instance.AddProtocolListent(CommandCode.MAP_PLAYER_MOVE_RESP , _OnFixPlayerPos);
        ProtocolManager.instance.AddProtocolListent(CommandCode.PLAYER_BUFF_CHANGE_RESP, _OnPlayerBuffChange);
        ProtocolManager.instance.AddProtocolListent(CommandCode.PLAYER_BUFF_DEL_RESP, _OnPlayerBuffDel);
        ProtocolManager.instance.AddProtocolListent(CommandCode.DAILY_MASK_RESP, _DailyMaskResp);
        ProtocolManager.instance.AddProtocolListent(CommandCode.GEMSTONE_INFO_RESP ,_MyStoneInfo );
        ProtocolManager.instance.AddProtocolListent(CommandCode.PLAYER_STREN_RESP,myEquipPartInfo);
        ProtocolManager.instance.AddProtocolListent(CommandCode.RELIVE_COST_RESP,_reliveCastInfo);
        ProtocolManager.instance.AddProtocolListent(CommandCode.PLAYER_FRUIT_ATTRS_RESP, _getFruitInfo);
        ProtocolManager.instance.AddProtocolListent(CommandCode.GUILD_MANOR_BOX_TRANSFER_RESP, _manorBoxTransfer);

        ProtocolManager.instance.AddProtocolListent(CommandCode.PK_HONOR_KILL_RESP, _pkHonorKillResp);
        ProtocolManager.instance.AddProtocolListent(CommandCode.PLAYER_STREN_LOC_RESP, _onNewStrengthResp);

        ProtocolManager.instance.AddProtocolListent(CommandCode.PLAYER_INNER_INFO_RESP, OnGetPlayerInnerInfo);
        ProtocolManager.instance.AddProtocolListent(CommandCode.PLAYER_INNER_EXCHANGE_RESP, OnGetInnerExchangeResult);
        ProtocolManager.instance.AddProtocolListent(CommandCode.PLAYER_INNER_UPLV_RESP, OnGetInnerLevelUpResult);
        #endregion

		EventManager.instance.AddEventListener(EventManager.instance, "SCENE_ENTERED", OnSceneLoaded);
		EventManager.instance.AddEventListener(ManagerTemplate<PathGuideManager>.instance, "MINI_MAP_PATH_GUIDE", OnMiniMapPathGuide);

		// These listeners use the same plain string as both context and event name, so dispatchers
		// must pass that string as the context.
		EventManager.instance.AddEventListener("FPS_REDUCE_LOW", "FPS_REDUCE_LOW", OnFpsReduceLow);
		EventManager.instance.AddEventListener("HIDDlE_AROUND", "HIDDlE_AROUND", OnHiddleAround);
		EventManager.instance.AddEventListener("SHOW_AROUND", "SHOW_AROUND", OnShowAround);
		EventManager.instance.AddEventListener("STOP_RENDER_AROUND", "STOP_RENDER_AROUND", OnStopRandAround);
		// BACKPACK_UPDATE drives three red points: fruit, stone and strengthen.
		EventManager.instance.AddEventListener(EventManager.instance, "BACKPACK_UPDATE", _OnFruitRefresh);
        EventManager.instance.AddEventListener(EventManager.instance, "BACKPACK_UPDATE", _OnStoneRefresh);
       	EventManager.instance.AddEventListener(ManagerTemplate<ItemManager>.instance, "BACKPACK_STORAGE_VIEW_RESET", _OnStoneRefresh);
		EventManager.instance.AddEventListener(EventManager.instance, "BACKPACK_UPDATE", _OnRefreshStrengthenRedPoint);

        EventManager.instance.AddEventListener(ManagerTemplate<PathGuideManager>.instance, "NAVIGATION_START", OnNavigationStart);
        EventManager.instance.AddEventListener(ManagerTemplate<PathGuideManager>.instance, GameEvent.STOP_PATH_GUIDE, OnNavigationStop);

       // Reset so a re-initialised manager treats the next panel list as the first one again.
       _isFirstReceivePanelList = true;
       isFirstOwnPanelList = true;
    }

	#region 内功
	private void OnGetPlayerInnerInfo(params object[] args)
	{
		// Failed responses leave the previous inner info in place.
		if ((int)args [0] != 0)
		{
			return;
		}
		InnerInfoResp = args [1] as PlayerInnerInfoResp;
	}

	private void OnGetInnerLevelUpResult(params object[] args)
	{
		if ((int)args [0] != 0)
		{
			return;
		}
		PlayerInnerUplvResp innerRespData = args [1] as PlayerInnerUplvResp;
		if (innerRespData.result != 1)
		{
			return;
		}
	}

	private void OnGetInnerExchangeResult(params object[] args)
	{
		if ((int)args [0] != 0)
		{
			return;
		}
		PlayerInnerExchangeResp innerRespData = args [1] as PlayerInnerExchangeResp;
		if (innerRespData.result != 1)
		{
			return;
		}

	}
	
	public CfgInner GetCurInner()
	{
		// Returns null when no row exists for the current inner level and career.
		return _dataInnerTbl.data.Find(item => (item.lv == me.inner_lv && item.career == me.career));
	}

	public CfgInner GetNextInner()
	{
		// Returns null at the highest configured inner level, since no row exists for the next
		// one.
		return _dataInnerTbl.data.Find(item => (item.lv == me.inner_lv + 1 && item.career == me.career));
	}

	public CfgInnerExchange GetInnerExchangeCfg(int playerLevel)
	{
		return _innerExchangeDataTbl.data.Find(item => item.level == playerLevel);
	}
	#endregion //内功

	private void OnStopRandAround(params object[] args)
	{
		// Only OnShowAround clears this again.
		isStopRender = true;
    }

	private void OnHiddleAround(params object[] args)
	{
		// The tip is shown only while players are not yet hidden, and at most once per tipInveral
		// seconds. A tip at second 1000 allows the next one at 1060. The handler does not change
		// isHiddleAround itself.
		if (!isHiddleAround && ManagerTemplate<TimeManager>.instance.CurServerTimeSec() >= lastHiddleAroundTime)
		{
			TipsManager.ShowTip(561);
			lastHiddleAroundTime = ManagerTemplate<TimeManager>.instance.CurServerTimeSec() + tipInveral;
		}
	}

	private void OnShowAround(params object[] args)
	{
		// Does nothing unless players were hidden. Otherwise it clears all three reduction flags
		// and reactivates the visible parts of every scene player.
		if (isHiddleAround)
		{
			isHiddleAround = false;
			isFpsLow = false;
			isStopRender = false;
			List<MapAvatarData> comes = ManagerTemplate<MapAvatarManager>.instance.getScenePlayers(true);
			foreach (MapAvatarData thisData in comes)
			{
                thisData.PlayerView.setPartActive(true);
			}
		}
	}
	public CfgCareer getCfgCareer(int career)
	{
		return dataCareerTbl.data.Find(e => e.career == career); 
	}

    private void OnFpsReduceLow(params object[] args)
    {
        //fps 低
        isFpsLow = true;
    }
 
    void OnMiniMapPathGuide(params object[] args)
    {
        // Any mini-map path guide request cancels the running path guide.
        ManagerTemplate<PathGuideManager>.instance.CancelPathGuide();
    }
    protected override void OnDispose()
    {
		// Resets the cached power and the career chosen during role creation, so a new session
		// starts clean.
		FightPowerView.lastPower = 0;
		tmpCreateCareer = CreateCharItem.Career.None;

        ProtocolManager.instance.RemoveProtocolListent(CommandCode.PLAYER_RESPONSE_PLAYER_INFO_RESP, _OnGetPlayerInfoComplete);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.PLAYER_CHANGE_ATTRIBUTE_FOR_INT64_RESP, _OnUpdatePlayerIntProperty);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.PLAYER_CHANGE_ATTRIBUTE_FOR_STRING_RESP, _OnUpdatePlayerStringProperty);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.PLAYER_GET_OTHER_PLAYER_INFO_RESP, _OnGetOtherPlayerInfoResp);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.PANEL_OPEN_RESP, _OnGetPanelList);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.MAP_PLAYER_MOVE_RESP, _OnFixPlayerPos);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.PLAYER_BUFF_CHANGE_RESP, _OnPlayerBuffChange);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.PLAYER_BUFF_DEL_RESP, _OnPlayerBuffDel);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.DAILY_MASK_RESP, _DailyMaskResp);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.GEMSTONE_INFO_RESP, _MyStoneInfo);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.PLAYER_STREN_RESP, myEquipPartInfo);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.RELIVE_COST_RESP, _reliveCastInfo);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.PLAYER_FRUIT_ATTRS_RESP, _getFruitInfo);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.GUILD_MANOR_BOX_TRANSFER_RESP, _manorBoxTransfer);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.PK_HONOR_KILL_RESP, _pkHonorKillResp);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.PLAYER_STREN_LOC_RESP, _onNewStrengthResp);
		ProtocolManager.instance.RemoveProtocolListent(CommandCode.PLAYER_INNER_INFO_RESP, OnGetPlayerInnerInfo);
		ProtocolManager.instance.RemoveProtocolListent(CommandCode.PLAYER_INNER_EXCHANGE_RESP, OnGetInnerExchangeResult);
		ProtocolManager.instance.RemoveProtocolListent(CommandCode.PLAYER_INNER_UPLV_RESP, OnGetInnerLevelUpResult);

        EventManager.instance.RemoveEventListener(EventManager.instance, "SCENE_ENTERED", OnSceneLoaded);
        EventManager.instance.RemoveEventListener(ManagerTemplate<PathGuideManager>.instance, "MINI_MAP_PATH_GUIDE", OnMiniMapPathGuide);
		EventManager.instance.RemoveEventListener(EventManager.instance, "BACKPACK_UPDATE", _OnFruitRefresh);
        EventManager.instance.RemoveEventListener(EventManager.instance, "BACKPACK_UPDATE", _OnStoneRefresh);
        EventManager.instance.RemoveEventListener(ManagerTemplate<ItemManager>.instance, "BACKPACK_STORAGE_VIEW_RESET", _OnStoneRefresh);
		EventManager.instance.RemoveEventListener(EventManager.instance, "BACKPACK_UPDATE", _OnRefreshStrengthenRedPoint);
        EventManager.instance.RemoveEventListener(ManagerTemplate<PathGuideManager>.instance, "NAVIGATION_START", OnNavigationStart);
        EventManager.instance.RemoveEventListener(ManagerTemplate<PathGuideManager>.instance, GameEvent.STOP_PATH_GUIDE, OnNavigationStop);
      
        ZALMERIOBaseEngine.RemoveTickObject(autoRecAction);

        mOpenList.Clear();
        autoRecAction = null;
        // Movement is cancelled only when a hero view was built.
        if (playerView != null)
        {
            CancelMove();
        }
    }

    private void _manorBoxTransfer(params object[] args)
    {
        ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/CampWar/CampWarPanel", false, "manor", 0, null, 100, true);
    }

    private void _getFruitInfo(params object[] args)
    {
        // The result code is not checked; the response is stored, announced, and the fruit red
        // point recomputed at once.
        _fruitAttrsResp = args[1] as PlayerFruitAttrsResp;
		EventManager.instance.DispatchEvent(ManagerTemplate<PlayerManager>.instance, "EVENT_FRUIT_INFO");
		_OnFruitRefresh ();
    }

    public GemstoneCellMosaicCfg GetGenStoneCfg(int column, int cell)
    {
        // Linear scan that returns the first row matching both column and cell, or null.
        for (int i = 0; i < nCfgGemstoneCellMosaicTbl.data.Count; i++)
        {
            GemstoneCellMosaicCfg item = nCfgGemstoneCellMosaicTbl.data[i];
            if (item.column == column && item.cell == cell)
                return item;
        }

        return null;
    }

    private void _reliveCastInfo(params object[] args)
    {
        _nowReliveCast = args[1] as ReliveCostResp;
    }
    public GemstoneColumnCfg GetGemstoneColumnCfg(int column,byte cell)
    {
        return nCfgGemstoneColumnTbl.data.Find(e => e.column == column && e.cell == cell);
    }

    public NewStrengthen GetNewStrengthenByLv(int lv)
    {
        return _newStrengthenTbl.data.Find(e => e.strengthenLevel == lv);
    }

    public int MaxNewStrengthLv
    {
        // Treats the row count as the top strengthen level. With 50 rows, a part at level 49 can
        // still look up row 50, while a part at level 50 is at the cap.
        get { return _newStrengthenTbl.data.Count; }
    }

    private void myEquipPartInfo(params object[] args)
    {
        // Responses that fail the cast are ignored and the previous data is kept.
        PlayerStrenResp data = args[1] as PlayerStrenResp;
        if (data != null) {
            strenResp = data;
        }
    }

    public StrenInfo GetStrenInfoByLoc(byte loc)
    {
        if (strenResp != null) {
            for (int i = 0; i < strenResp.stren.Length; i++) {
                if (loc == strenResp.stren [i].loc) {
                    return strenResp.stren [i];
                }
            }
        }
        return null;
    }

    public StrenInfo GetOtherPlayerStrenInfoByLoc(StrenInfo[] stren,byte loc)
    {
        if (stren != null)
        {
            for (int i = 0; i < stren.Length; i++)
            {
                if (loc == stren[i].loc)
                {
                    return stren[i];
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Updates the level of the matching location only. An unknown location changes nothing, but
    /// the result event is still sent. Without an earlier PLAYER_STREN_RESP the response is
    /// dropped.
    /// </summary>
    private void _onNewStrengthResp(params object[] args)
    {
        PlayerStrenLocResp data = args[1] as PlayerStrenLocResp;
        if (data != null && strenResp != null) {
            for (int i = 0; i < strenResp.stren.Length; i++) {
                if (data.loc == strenResp.stren [i].loc) {
                    strenResp.stren [i].lv = data.lv;
                    break;
                }
            }
            EventManager.instance.DispatchEvent(EventManager.instance, "EQUIP_PART_STRENGTH_RESULT", data);
        }
    }

    private void _OnRefreshStrengthenRedPoint(params object[] args)
    {
        // The strengthen red point is shown only after the NEW_STRENGTHEN function is owned.
        bool isShow = ManagerTemplate<PlayerManager>.instance.CheckOwnFunction((int)MenuConfig.NEW_STRENGTHEN);
        if (isShow) {
            isShow = isStrengthenRedPointShow ();
        }
        ManagerTemplate<RedPointManager>.instance.updateRedPoint ("ROLE_STRENGTHEN", isShow ? 1 : 0);
    }

    /// <summary>
    /// For each strengthen location that has equipment in it and is below the top level, it checks
    /// the next level's costs. The point shows when no currency and no goods cost is short. For
    /// example, if the next level costs 1000 coin and 2 of an item, having 1200 coin but 1 item
    /// means goods are short, so nothing shows.
    /// </summary>
    private bool isStrengthenRedPointShow()
    {
        bool isShow = false;
        if (strenResp != null) {
            NewStrengthen str = null;
            for (int i = 0; i < strenResp.stren.Length; i++) {
                var equip = ManagerTemplate<ItemManager>.instance.EquipList.Find(e=>e.miteminfo.location == strenResp.stren[i].loc);
                if (equip != null && strenResp.stren[i].lv < MaxNewStrengthLv) {
                    int lv = strenResp.stren [i].lv;
                    str = GetNewStrengthenByLv(lv + 1);
                    if (str != null) {
                        Currency c = str.costCurs.Find(e => ManagerTemplate<PlayerManager>.instance.GetPlayerMoney(e.type) < e.value);
                        if (c == null) {
                            GoodsList goods = str.costGoods.Find(e => ManagerTemplate<ItemManager>.instance.SpecifyItemCount(e.goodsId) < e.num);
                            if (goods == null) {
                                isShow = true;
                                break;
                            }
                        }
                    }
                }
            }
        }
        return isShow;
    }

    /// <summary>
    /// Applies the same test as isStrengthenRedPointShow, limited to one location.
    /// </summary>
    public bool isStrengthenRedPointShowByLoc(byte loc)
    {
        bool isShow = false;
        if (strenResp != null) {
            NewStrengthen str = null;
            for (int i = 0; i < strenResp.stren.Length; i++) {
                if (strenResp.stren [i].loc == loc && ManagerTemplate<ItemManager>.instance.EquipList.Find(e=>e.miteminfo.location == loc) != null && strenResp.stren[i].lv < MaxNewStrengthLv) {
                    int lv = strenResp.stren [i].lv;
                    str = GetNewStrengthenByLv(lv + 1);
                    if (str != null) {
                        Currency c = str.costCurs.Find(e => ManagerTemplate<PlayerManager>.instance.GetPlayerMoney(e.type) < e.value);
                        if (c == null) {
                            GoodsList goods = str.costGoods.Find(e => ManagerTemplate<ItemManager>.instance.SpecifyItemCount(e.goodsId) < e.num);
                            if (goods == null) {
                                isShow = true;
                                break;
                            }
                        }
                    }
                }
            }
        }
        return isShow;
    }

    private void _MyStoneInfo(params object[] args)
    {
        GemstoneInfoResp data = args[1] as GemstoneInfoResp;
        if (data != null) {
            // show_sign 0 marks the player's own gemstones; anything else is another player's and
            // only stored.
            if (data.show_sign == 0) {
                nGemstoneInfoResp = data;
                TreasurePanel treasurePanel = ((TreasurePanel)ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/TreasurePanel/TreasurePanel"));
                if (treasurePanel) {
                    StoneView stoneView = treasurePanel.GetComponentInChildren<StoneView>();
                    // Only a stone view that is currently active in the hierarchy is refreshed
                    // immediately.
                    if (stoneView != null && stoneView.gameObject.activeInHierarchy) {
                        stoneView.RefreshAll();
                    }
                }
                _OnStoneRefresh();
            } else {
                nOtherGemstoneInfoResp = data;
            }
        }
    }

    private void _DailyMaskResp(params object[] args)
    {
        DailyMaskResp data = args[1] as DailyMaskResp;
        // The first response is kept as is. Later ones are OR-merged, so bits only accumulate,
        // including bits already set locally by SetDailyMask.
        if (_dailyMaskResp == null)
        {
            _dailyMaskResp = data;
        }
        else
        {
            _dailyMaskResp.mask |= data.mask;
        }

        EventManager.Dispatch(EventManager.instance, "FIRST_UPDATE_RED_POINTS");
    }

    /// <summary>
    /// Tests bit bitFlag, so bitFlag 1 tests mask value 2. C# masks a long shift count to 0 to 63,
    /// so bitFlag 65 tests the same bit as 1.
    /// </summary>
    public bool isSetDailyMask(int bitFlag)
    {
        if (_dailyMaskResp == null)
        {
            return false;
        }
        long mask = 1L << bitFlag;
        return (_dailyMaskResp.mask & mask) == mask;
    }

    public void SetDailyMask(byte bitFlag)
    {
        // The bit is set locally before the request goes out, so repeated calls for the same bit
        // send only one request.
        if (!isSetDailyMask(bitFlag))
        {
            if (_dailyMaskResp == null)
            {
                _dailyMaskResp = new DailyMaskResp();
            }
            long mask = 1L << bitFlag;
            _dailyMaskResp.mask |= mask;

            DailyMaskReq req = new DailyMaskReq();
            req.index = bitFlag;
            SocketManager.instance.SendMessage(CommandCode.DAILY_MASK_REQ, req);
        }
    }
    #endregion

    #region 改变地图
    public void ReqOtherPlayerInfo(long playerid)
    {
        // A request for an id already pending is not resent. Passing 0 clears the pending id
        // without sending anything.
        if (mReqPlayerid != playerid)
        {
            mReqPlayerid = playerid;
            if (mReqPlayerid != 0)
            { 
                PlayerGetOtherPlayerInfoReq req = new PlayerGetOtherPlayerInfoReq();
                req.id = mReqPlayerid;
                ProtocolManager.instance.SendMessage(CommandCode.PLAYER_GET_OTHER_PLAYER_INFO_REQ, req);
            }
        }
    }

    void _OnGetOtherPlayerInfoResp(params object[] args)
    {

        if ((int)args[0] == 0)
        {
            PlayerGetOtherPlayerInfoResp m = args[1] as PlayerGetOtherPlayerInfoResp;
            // Responses for other ids are ignored. Clearing the pending id lets the same player be
            // requested again.
            if (m.player_info.id == mReqPlayerid)
            {
                EventManager.instance.DispatchEvent(ManagerTemplate<PlayerManager>.instance, "FETCH_TARGET_PLAYER_DATA", m.player_info);
                mReqPlayerid = 0;
            }
        }
    }
    #endregion

    #region 自动血量

    /// <summary>
    /// Server second of the last automatic potion use, or 0 if none has happened yet.
    /// </summary>
    private long LastAutoRecovery;

    public void UpdateAutoRecovery()
    {
		// Automatic recovery is switched off in fortress scenes.
		if( ManagerTemplate<MapSceneManager>.instance.getCurMapInfo().sceneType == (int)SceneTypeConst.FORTRESS_SCENCE)
		{
			return ;
		}
		// Throttled to one attempt every three server seconds. After a use at second 100, calls at
		// 101 and 102 return, and a call at 103 proceeds.
		if (LastAutoRecovery != 0 && ManagerTemplate<TimeManager>.instance.CurServerTimeSec() - LastAutoRecovery < 3)
        {
            return;
        }
        RecoveryHPAction();
    }

    private void RecoveryMPAction()
    {
        InvGameItem item = null;
        if (SettingManager.instance.autoAtkData.IsMPProtected == 1 && ((float)(PlayerVO.curMP)) / PlayerVO.maxMP <= SettingManager.instance.autoAtkData.LimitMPValue)
        {
            if (SettingManager.instance.autoAtkData.MPItemID > 0)
            {
                List<InvGameItem> items = ManagerTemplate<ItemManager>.instance.SpecifyItem(SettingManager.instance.autoAtkData.MPItemID);
                if (items.Count > 0)
                {
                    item = items[0];
                    if (item.itemcfg.otherBuffer != null && item.itemcfg.otherBuffer.Count > 0)
                    {
                        GoodsBuff gb = item.itemcfg.otherBuffer[0];
                        if (PlayerVO.buffVO.hasBuff(gb.id))
                        {
                            item = null;
                        }
                    }
                }
                else
                {
                    NoticeLessMediacTip(SettingManager.instance.autoAtkData.MPItemID);
                }
            }
            else
            {
                NoticeLessMediacTip(SettingManager.instance.autoAtkData.MPItemID);
            }
        }
        if (item != null)
        {
            LastAutoRecovery = ManagerTemplate<TimeManager>.instance.CurServerTimeSec();
            ItemManager.UseItem(item.miteminfo.id, 1);
        }
    }

    private void RecoveryHPAction()
    {
        InvGameItem item = null;
        // Runs only when HP protection is on and the HP ratio is at or below the limit. At 300 of
        // 1000 HP the ratio is 0.3, which passes a limit of 0.35.
        if (SettingManager.instance.autoAtkData.IsHPProtected == 1 && ((float) (PlayerVO.curHP))/ PlayerVO.maxHP <= SettingManager.instance.autoAtkData.LimitHPValue)
        {
            if (SettingManager.instance.autoAtkData.HPItemID > 0)
            {
                List<InvGameItem> items = ManagerTemplate<ItemManager>.instance.SpecifyItem(SettingManager.instance.autoAtkData.HPItemID);
                if (items.Count > 0)
                {
                    item = items[0];
                    // If the item's first buff is already active, nothing is used, so potion buffs
                    // do not stack.
                    if (item.itemcfg.otherBuffer != null && item.itemcfg.otherBuffer.Count > 0)
                    {
                        GoodsBuff gb = item.itemcfg.otherBuffer[0];
                        if (PlayerVO.buffVO.hasBuff(gb.id))
                        {
                            item = null;
                        }
                    }
                }
                else
                {
                    NoticeLessMediacTip(SettingManager.instance.autoAtkData.HPItemID);
                }
            }
            else
            {
                NoticeLessMediacTip(SettingManager.instance.autoAtkData.HPItemID);
            }
        }
        // The throttle time is recorded only when a potion is actually used, so a missing potion
        // does not delay the next check.
        if (item != null)
        {
            LastAutoRecovery = ManagerTemplate<TimeManager>.instance.CurServerTimeSec();
            ItemManager.UseItem(item.miteminfo.id, 1);
        }
    }
	

	void NoticeLessMediacTip(int goodsId)
	{
		long ss = goodsId;
		// Uses a strictly-greater check, so after a tip at second 100 the next one is allowed at
		// 161, not 160.
		if (lastTipTime == 0 || ManagerTemplate<TimeManager>.instance.CurServerTimeSec()-lastTipTime > tipInveral)
		{
			EventManager.instance.DispatchEvent(ManagerTemplate<ItemManager>.instance, "BACKPACK_REQUIRE_ITEM",ss);
			lastTipTime = ManagerTemplate<TimeManager>.instance.CurServerTimeSec();
		}
	}
	long lastTipTime = 0;
    #endregion
    #region EquipView related
    public string EmptyBodyPanelResourceId(int career)
    {
        string resourceId = "";
        // Warrior and mage have their own resource ids; every other career gets the default.
        switch (career)
        {
            case ConfigGroup.CAREER_WARRIOR:
                resourceId = "p_101100011";
                break;
            case ConfigGroup.CAREER_MAGE:
                resourceId = "p_101200012";
                break;
            default: resourceId = "p_101300012";
                break;
        }
        return resourceId;
    }
    #endregion
    #region public functions
    public bool isMyPet(PlayerVO playerVO)
    {
        // Only a Mount whose playerID equals the local player's id counts as the player's own.
        if (playerVO.type != PlayerData.PlayerType.Mount)
        {
            return false;
        }

        if (playerVO != null && me != null && playerVO.playerID == me.id)
        {
            return true;
        }
        return false;
    }

    public bool isMyEscort(PlayerVO playerVo)
    {
        // Only a single escort car whose owner VO has the local player's id counts.
        if (playerVo.type != PlayerData.PlayerType.SingleEscortCar)
        {
            return false;
        }

        if (playerVo.ownerPlayerVO != null && me != null && playerVo.ownerPlayerVO.playerID == me.id)
        {
            return true;
        }

        return false;
    }
	public PlayerProperty.IntPropertyUpdateType toPlayerPropertyType(string type)
	{
		// Unknown currency names map to None.
		PlayerProperty.IntPropertyUpdateType im = PlayerProperty.IntPropertyUpdateType.None;
		switch(type)
		{
			case ConfigGroup.PLAYER_CURRENCY_COIN:
			im = PlayerProperty.IntPropertyUpdateType.coin;
			break;
			case ConfigGroup.PLAYER_CURRENCY_GOLD:
			im = PlayerProperty.IntPropertyUpdateType.gold;
			break;
			case ConfigGroup.PLAYER_CURRENCY_BIND_GOLD:
			im = PlayerProperty.IntPropertyUpdateType.bind_gold;
			break;
			case ConfigGroup.PLAYER_CURRENCY_GOD_ARMOR:
			im = PlayerProperty.IntPropertyUpdateType.god_armor;
			break;
			case ConfigGroup.PLAYER_CURRENCY_GOD_WEAPON:
			im = PlayerProperty.IntPropertyUpdateType.god_weapon;
			break;
			case ConfigGroup.PLAYER_CURRENCY_DONATE:
			im = PlayerProperty.IntPropertyUpdateType.donate;
			break;
			case ConfigGroup.PLAYER_CURRENCY_PK_HONOR:
			im = PlayerProperty.IntPropertyUpdateType.pk_honor;
			break;
			case ConfigGroup.PLAYER_CURRENCY_CROSS_FIGHT_POINT:
			im = PlayerProperty.IntPropertyUpdateType.cross_fight_point;
			break;

		}
		return im;
	}
	public int GetPlayerMoney(string type)
	{
		// Unknown currency names report 0. The strengthen red-point checks read balances through
		// this method.
		int num = 0;
		switch(type)
		{
			case ConfigGroup.PLAYER_CURRENCY_COIN:
			num = me.coin;
			break;
			case ConfigGroup.PLAYER_CURRENCY_GOLD:
			num = me.gold;
			break;
			case ConfigGroup.PLAYER_CURRENCY_BIND_GOLD:
			num = me.bind_gold;
			break;
			case ConfigGroup.PLAYER_CURRENCY_GOD_ARMOR:
			num = me.god_armor;
			break;
			case ConfigGroup.PLAYER_CURRENCY_GOD_WEAPON:
			num = me.god_weapon;
			break;
			case ConfigGroup.PLAYER_CURRENCY_DONATE:
			num = me.donate;
			break;
			case ConfigGroup.PLAYER_CURRENCY_PK_HONOR:
			num = me.pk_honor;
			break;
			case ConfigGroup.PLAYER_CURRENCY_CROSS_FIGHT_POINT:
			num = me.cross_fight_point;
			break;

		}
		return num;
	}
    public long GetPlayerID()
    {
        if (me != null)
        {
            return me.id;
        }
        return 0;
    }

    public bool IsSetAsAutoATKSkill(string skillID)
    {
        // Skills default to auto-cast: a missing key counts as enabled, and only a stored empty
        // string disables one. For player 42 and skill "1001", the key is "42_1001".
        return !PlayerPrefs.HasKey(me.id + "_" + skillID) || !string.IsNullOrEmpty (PlayerPrefs.GetString(me.id+"_"+skillID));
    }

    public void SetAsAutoATKSkill(string skillID, string value)
    {
        // Pass an empty string to disable auto-casting for the skill, and any non-empty value to
        // enable it.
        PlayerPrefs.SetString(me.id + "_" + skillID, value);
    }

    public GemstoneColumnInfo StoneTipsProperty(InvGameItem.Slot slot, bool isMyEquipment)
    {
        // The player's own equipment reads the player's gemstones, while any other equipment reads
        // the last other-player response. Null is returned when the matching response is missing.
        if (isMyEquipment && nGemstoneInfoResp != null)
        {
            return ReturnStoneTips(slot, nGemstoneInfoResp);
        }
        else if (isMyEquipment == false && nOtherGemstoneInfoResp != null)
        {
            return ReturnStoneTips(slot, nOtherGemstoneInfoResp);
        }
        return null;
    }

    private GemstoneColumnInfo ReturnStoneTips(InvGameItem.Slot slot, GemstoneInfoResp _resp)
    {
        // The equipment slot value is compared with the response's column number.
        for (int i = 0; i < _resp.gemstone_column_info.Length; i++)
        {
            if (_resp.gemstone_column_info[i].column == (byte)slot)
            {
                return _resp.gemstone_column_info[i];
            }
        }
        return null;
    }

    public static bool IsHeroAssets(string assetName)
    {
        // Before the hero's avatar exists, no asset counts as a hero asset.
        if (ManagerTemplate<PlayerManager>.instance.avatarData == null)
        {
            return false;
        }
        if (PlayerView.isMyEscortRes(assetName))
        {
            return true;
        }

        return PlayerView.GetAniResIDList().ContainsKey(assetName);
    }

    public bool isMyFamily(PlayerVO otherPlayerInfo)
    {
        // && binds tighter than ||. The result is true when both share a non-zero kingdom, or when
        // they share a non-zero guild and both carry buff type 54 or both carry type 53.
        bool isBuffFromSameTower = heroVO.buffVO.hasBuffByType(54) && otherPlayerInfo.buffVO.hasBuffByType(54);
        bool isBuffFromChosenTower = heroVO.buffVO.hasBuffByType(53) && otherPlayerInfo.buffVO.hasBuffByType(53);

        bool isSameGuild = me.guild_id == otherPlayerInfo.playerInfo.guild_id && me.guild_id != 0;
        bool isSameKingdom = (otherPlayerInfo.Kingdom == heroVO.Kingdom && heroVO.Kingdom != 0);


        return ((isBuffFromSameTower || isBuffFromChosenTower)) && isSameGuild || isSameKingdom;
    }

    public bool isDefenseGroup(PlayerVO otherPlayerInfo)
    {
        return (heroVO.buffVO.hasBuffByType(54) && otherPlayerInfo.buffVO.hasBuffByType(54));
    }

    public bool hasExceptBuff()
    {
        return (heroVO != null && heroVO.buffVO != null && heroVO.buffVO.hasBuffByCfgID(71002));
    }

    public bool isHiddleAroundPeople()
    {
        // True after the frame rate has dropped, as long as players are not already hidden.
        return isFpsLow && !isHiddleAround;
    }

    public bool isLevelEnough(int cur)
    {
        return me.lv >= cur;
    }

    public bool isPowerEnough(int cur)
    {
        return me.power >= cur;
    }

    public bool isInnerLevelEnough(int innerLevel)
    {
        return me.inner_lv >= innerLevel;
    }

    #endregion

    #region 导航
    void OnNavigationStop(params object[] args)
    {
        // Clears the target so fly kicks no longer aim at an old navigation point.
        _targetNavigationPoint = Vector2.zero;
    }

    void OnNavigationStart(params object[] args)
    {
        try
        {
            // A missing argument or a non-Vector2 payload throws here and is caught below, leaving
            // the target cleared.
            _targetNavigationPoint = (Vector2)args[0];
        }
        catch (Exception)
        {

            _targetNavigationPoint = Vector2.zero;
        }
    }

    void FaceDirectionHandle(Vector2 targetPoint)
    {
        // ..面向跳出点..
        Vector3 dvec = targetPoint - ManagerTemplate<PlayerManager>.instance.avatarData.PlayerVO.curGridPos;
        // The grid offset from the hero to the target decides which way the hero faces.
        PlayerView.AniControl.changeDirectionStatus(dvec.x, dvec.y);
    }

    void SetFlyKicksTargetPoint(Vector2 target)
    {

        // Guidance and movement are stopped before the teleport so neither moves the hero away
        // from the new point.
        ManagerTemplate<PathGuideManager>.instance.CancelPathGuide();
        ManagerTemplate<PlayerManager>.instance.CancelMove();

        FaceDirectionHandle(target);

        #region 设置服务器以及客户端相关数据
        // Writes the new position into the server record and the client model locally; no request
        // is sent from this method.
        me.x = (short)target.x;
        me.y = (short)target.y;
        ManagerTemplate<PlayerManager>.instance.avatarData.PlayerVO.curGridPos = target;
        ManagerTemplate<PlayerManager>.instance.avatarData.PlayerVO.toGridPos = target;
        ManagerTemplate<PlayerManager>.instance.avatarData.AvatarView.transform.position = MapSceneManager.PathGrid.GetPathNodePos((int)target.x, (int)target.y);
        #endregion
        ManagerTemplate<MapSceneManager>.instance.GetMapCreator().setCameraToPlayer();
    }

    void FlyLockHandle(Vector2 pos)
    {
        // Locking first disables the joystick and marks the client as waiting for the server.
        SceneLock();
        SetFlyKicksTargetPoint(pos);
    }

    public void SceneLock()
    {
        #region 设置任务锁定
        ManagerTemplate<UIManager>.instance.SetJoystackFalse();
        IsScengLockWaitingForResponse = true;
        #endregion
    }

    public void SceneUnLock()
    {
        #region 解除任务锁定
        ManagerTemplate<UIManager>.instance.SetJoystackFalse(true);
        IsScengLockWaitingForResponse = false;
        #endregion
    }

	public bool TaskChangeScene(int sceneId, Action changeSceneCallBack = null, Action cancelChangeCallBack = null, bool isFlyKicks = false)
	{
		// Fly kicks run only when the "openstate" config is 1. Otherwise the scene changes only if
		// a change callback is given; with none, the cancel callback runs and true is returned.
		bool isFlyKicksRuning = ManagerTemplate<MapSceneManager>.instance.GetFlyKicksConfigByName("openstate") == 1;
		if (isFlyKicksRuning)
		{
			return flyKicksOperationHandle(sceneId, changeSceneCallBack, cancelChangeCallBack, isFlyKicks);
		}
		else
		{
			if (changeSceneCallBack != null)
			{
				return ChangeScene(sceneId, changeSceneCallBack);
			}
			else if (cancelChangeCallBack != null)
			{
				cancelChangeCallBack();
			}
			return true;
		}
	}

	private bool flyKicksOperationHandle(int sceneId, Action changeSceneCallBack = null, Action cancelChangeCallBack = null, bool isFlyKicks = false)
	{
		// Refuses scene id 0, maps that forbid flying, and players who are fighting or escorting.
		if (sceneId == 0)
		{
			JZLog.LogError("fly kicks get sceneid :0 ,make sure operation or config data is correctly !");
			return false;
		}
		if (!ManagerTemplate<MapSceneManager>.instance.SceneCanFly((int)MapSceneManager.curMapID))
		{
			TipsManager.ShowTip(590);
			return false;
		}
		if (!CanChangeScene()) //in fighting
		{
			return false;
		}
		int limitVip = ManagerTemplate<MapSceneManager>.instance.GetFlyKicksConfigByName("vip");
		int intervalTime = ManagerTemplate<MapSceneManager>.instance.GetFlyKicksConfigByName("time");
		// Players at or above the configured VIP level fly at once. Others get a hint panel whose
		// confirm button performs the same ChangeScene. Showing the panel returns true whatever
		// the player later chooses.
		if (PlayerManager.me.vip >= limitVip)
		{
			ChangeScene(sceneId, changeSceneCallBack, true, isFlyKicks);
			return true;
		}
		else
		{
			GameObject flyKicksPopObj = ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/MapNavi/FlyKicksHintPanel", false, string.Empty, 0, null, 100, false);
			if (flyKicksPopObj == null)
			{
				return false;
			}
			FlyKicksHintPanel flyKicksHintPanel = flyKicksPopObj.GetComponent<FlyKicksHintPanel>();
			if (flyKicksHintPanel == null)
			{
				return false;
			}
			flyKicksHintPanel.SetInfo(limitVip, intervalTime);
			flyKicksHintPanel.SetEvent(() => ChangeScene(sceneId, changeSceneCallBack, true, isFlyKicks), cancelChangeCallBack);
			return true;
		}
	}

    private bool CanChangeScene()
    {
        // Fighting and escorting both block scene changes, each with its own tip.
        if (isFighting)
        {
            TipsManager.ShowTip(549);
            return false;
        }
        if (ManagerTemplate<EscortManager>.instance.IsCurEscorting())
        {
            TipsManager.ShowTip(5306);
            return false;
        }
        return true;
    }

    /// <summary>
    /// condition in main city
    /// </summary>
    private bool ChangeSceneIllegalCheck(int sceneId, Vector2 pos)
    {
        // A target node that is not blocked passes. A blocked one shows a tip and logs the task
        // and scene for debugging.
        if (!ManagerTemplate<MapSceneManager>.instance.checkSceneNodeIsBlock(sceneId, pos))
        {
            return true;
        }
        else
        {
            TipsManager.ShowTip("非法传送");
            #region debugs
            JZLog.LogError("flykicks error, the operation prepare to change position,but the target point is illegality.");
            JZLog.LogError("task id is : " + ManagerTemplate<TaskManager>.instance.ActiveTaskID + " ; scene id is : " + sceneId + " ; target point is : " + pos + " ;");
            #endregion
            return false;
        }
    }

    public bool ChangeScene(int sceneId, Action callBack = null, bool useCurrentTaskPosition = false, bool isFlyKicks = false)
    {
        if (!CanChangeScene())
        {
            return false;
        }
        // Vector2.zero means no particular target position; the request then carries (0, 0).
        Vector2 pos = Vector2.zero;

        if (useCurrentTaskPosition)
        {
            pos = ManagerTemplate<TaskManager>.instance.GetCurrentTaskTargetPosition();
            if (!isFlyKicks)
            {
                // A task position is legality-checked here only for normal changes; fly kicks
                // check it in UseFlyKicksHandle.
                if (!ChangeSceneIllegalCheck (sceneId, pos))
                    return false;
            }
        }
        if (isFlyKicks)
        {
            if (!UseFlyKicksHandle(ref sceneId, ref pos))
            {
                return false;
            }
        }
        // Asking for the current scene with no position does not send a request; the callback runs
        // immediately instead.
        if (sceneId == MapSceneManager.curMapID && pos == Vector2.zero)
        {
            TipsManager.ShowTip("您已在当前场景");
            if (callBack != null)
            {
                callBack();
            }
			return true;
        }
        SendChangeScene(pos, sceneId);
		// Stored after sending, and run by OnSceneLoaded when the new scene is entered.
		ChangeScenecallBack = callBack;
        return true;
    }

    private void SendChangeScene(Vector2 pos, int sceneId)
    {
        NetProtocol.ChangeSceneReq data = new NetProtocol.ChangeSceneReq();
        data.scene_id = sceneId;
        // Coordinates are narrowed to shorts for the protocol.
        data.x = (short)pos.x;
        data.y = (short)pos.y;
        ProtocolManager.instance.SendMessage(CommandCode.CHANGE_SCENE_REQ, data);
    }

    private bool UseFlyKicksHandle(ref int sceneId, ref Vector2 pos)
    {
        // Within the current scene, a navigation target takes priority, then the world-guide
        // target scene, then the given position. Positions here are teleported locally through
        // FlyLockHandle before the request is sent.
        if (sceneId == MapSceneManager.curMapID)
        {

            if (TargetNavigationPoint != Vector2.zero)
            {
                //当玩家有需要导航的点，则飞水晶到该点
                pos = TargetNavigationPoint;

                #region   illegality check
                if (!ChangeSceneIllegalCheck (sceneId, pos))
                {
                    return false;
                }
                #endregion
                // GetTransferId returns -1 when the point has no transfer; otherwise the landing
                // point moves to a spot around that transfer.
                int moveToId = ManagerTemplate<PathGuideManager>.instance.GetTransferId(pos);

                if (moveToId != -1)
                {
                    pos = ManagerTemplate<PathGuideManager>.instance.NearTransferAroundPoint(moveToId, pos);
                }
                FlyLockHandle(pos);
            }
            else if (pos == Vector2.zero)
            {
                if (!ManagerTemplate<PathGuideManager>.instance.IsWorldGuide())
                {
                    TipsManager.ShowTip("您已到达目的地");
                    return false;
                }
                else
                {
                    // A world guide replaces the scene id with its target scene, and a result of 0
                    // aborts.
                    sceneId = ManagerTemplate<PathGuideManager>.instance.GetWorldGuideTargetSceneId();
                    if (sceneId == 0)
                    {
                        return false;
                    }
                }
            }
            else
            {
                FlyLockHandle(pos);
            }
        }
        else
        {
            // For another scene, only a given position is legality-checked; a zero position lets
            // the server choose.
            if (pos != Vector2.zero && !ChangeSceneIllegalCheck (sceneId, pos))
            {
                return false;
            }
        }
        return true;
    }
    #endregion

    #region 货币判断
    /// <summary>
    /// 货币够不够
    /// </summary>
    /// <param name="cn">货币需求</param>
    /// <returns></returns>
    public bool CheckCurrencyEnough(CurNum cn)
    {
        // Delegates to the string overload.
        return CheckCurrencyEnough(cn.type, cn.num);
    }

    /// <summary>
    /// 货币够不够
    /// </summary>
    /// <param name="goodsId">物品id 金额也用物品表示</param>
    /// <param name="num">需求量</param>
    /// <returns></returns>
    public bool CheckCurrencyEnough(int goodsId, int num)
    {
        // Maps the goods id to a currency name with CurrencyUtil.G2P, then delegates to the string
        // overload.
        string type = CurrencyUtil.G2P(goodsId);
        return CheckCurrencyEnough(type, num);
    }

    /// <summary>
    /// 货币够不够
    /// </summary>
    /// <param name="type">货类型</param>
    /// <param name="num">需求量</param>
    /// <returns></returns>
    public bool CheckCurrencyEnough(string type, int num)
    {
        // Only coin and gold are compared by name; any other type is checked against bind_gold, so
        // a request for donate points compares with the bind-gold balance.
        bool enough = true;
        if (type == ConfigGroup.PLAYER_CURRENCY_COIN)
        {
            enough = me.coin >= num;
        }
        else if(type == ConfigGroup.PLAYER_CURRENCY_GOLD)
        {
            enough = me.gold >= num; 
        }
        else
        {
            enough = me.bind_gold >= num;
        }

        return enough;
    }

    /// <summary>
    /// 获得货币数量
    /// </summary>
    /// <param name="goodsId">货物id</param>
    /// <returns></returns>
    public int GetCurrencyNum(int goodsId)
    {
        // Converts the goods id to a currency name first.
        string type = CurrencyUtil.G2P(goodsId);
        return GetCurrencyNum(type);
    }

    /// <summary>
    /// 获得货币数量
    /// </summary>
    /// <param name="type">货币类型</param>
    /// <returns></returns>
    public int GetCurrencyNum(string type)
    {
        // Uses the same fallback as CheckCurrencyEnough: any type other than coin or gold reads
        // bind_gold.
        if (type == ConfigGroup.PLAYER_CURRENCY_COIN)
        {
            return me.coin;
        }
        else if(type == ConfigGroup.PLAYER_CURRENCY_GOLD)
        {
            return me.gold; 
        }
        else
        {
            return me.bind_gold;
        }
    }
    #endregion

    #region 送客户端
    /// <summary>
    /// 主动请求本地架下坐骑
    /// </summary>
    public void localMountDown()
    {
        // Updates only the local outlook data with the Mount property id; nothing is sent to the
        // server.
        OutlookPopertyList mount = new OutlookPopertyList();
        mount.property_id = (int)PlayerData.OutLookType.Mount;

        if (PlayerVO != null)
        {
            PlayerVO.UpdateOutlookData(mount);
        }
    }
    #endregion

    #region Player相关

    public void reset()
    {
        // Hides the hero without destroying it, and clears the collect flags.
        if (playerView != null)
        {
            playerView.SetActive(false);
        }

        this.isAutoCollect = false;
        this.isCollect = false;

        // Clearing the last sync makes the next move always send and skip the safe-area tips.
        LastSynPos = Vector2.zero;
    }

    //上报角色信息

    public void submitRoleRole(string submitType)
    {
        // Needs both me and playerServerInfo; without a player record the report is skipped
        // entirely.
        if (me != null)
        {
            SDKManager.RoleData data = new SDKManager.RoleData();

            NetProtocol.ServerInfo curServer = ManagerTemplate<PlayerManager>.instance.playerServerInfo;

            data.roleID = me.id.ToString();

            data.roleName = me.nick_name.ToString();

            data.roleLevel = me.lv.ToString();

            data.zoneID = curServer.server_id.ToString();

            data.zoneName = curServer.server_name;

            data.type = submitType;

            data.career = me.career;

            data.power = me.power;

            data.vip = me.vip;

            data.gender = me.sex;

            data.guild_id = me.guild_id;

            data.guild_name = me.guild_name;

            data.guild_pos = me.guild_pos;

            data.create_time = me.create_time;

            data.gold = me.gold;

            // submitType is passed through unchanged; the calls in this class use "createRole" and
            // "levelUp".
            ManagerTemplate<SDKManager>.instance.SubmitRoleData(data);
        }
    }
    #endregion
}
