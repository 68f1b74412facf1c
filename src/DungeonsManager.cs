/*
 * Caches the client's dungeon and activity state from server responses and answers queries about
 * it for the UI. OnInit loads the config tables, groups the dungeon table, then registers a
 * handler for each response command and game event; OnDispose removes them. Each protocol handler
 * receives args with a result code at index 0 and the response at index 1. It stores the response
 * in a field, then refreshes red points, dispatches an event, or opens or updates a panel. The
 * public getters read those cached responses together with the config tables, so most of them need
 * the matching response to have arrived first. Open-time checks turn HHMM integers from the config
 * into minutes or seconds of the day and compare them with TimeManager.GetTimeFormat.
 */
#region
using System;
using System.Collections.Generic;
using Config;
using PrireLin.Managers;
using NetProtocol;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;

#endregion

/// <summary>
/// Reached through ManagerTemplate's instance. OnInit registers the listeners and OnDispose removes
/// them, so handlers only run between those two calls.
/// </summary>
public class DungeonsManager : ManagerTemplate<DungeonsManager>
{
    /// <summary>Team dungeon target; None (0) is no dungeon chosen.</summary>
    public enum PartyTarget { None = 0 }
    /// <summary>Open-time slots (ActiveSceneTemplate.sceneType): 7 is the boss home (IsOpenBossHome(7)).</summary>
    public enum Type { bossHome = 7 }
    //pk之王
    public DataPkKingRewardTbl pkDataTbl;

    /// <summary>
    /// Layer table read by getPkDataByLayer; pkDataTbl above holds the reward rows, and both are
    /// loaded in OnInit.
    /// </summary>
    public DataPkKingTbl _pkKingDataTbl;

    #region 字段

    /// <summary>
    ///     活动表
    /// </summary>
    private DungeonTbl _dungeonTBL;

    /// <summary>
    ///     副本章节
    /// </summary>
    private Dictionary<int, List<DungeonTemplate>> _dungeonChapter;

    /// <summary>
    ///     主线副本信息
    /// </summary>
    private DungeonMainLineInfoResp dungeonMainLineInfo;

    /// <summary>
    /// Last single-layer response from OnGetDungeonInfo. Its values are merged into
    /// mainLineLayerInfoList, or the object itself is added when that dungeon and layer were not
    /// listed yet.
    /// </summary>
    private DungeonMainLineLayerResp layerInfoResp;

    /// <summary>
    /// Vip副本、个人副本最新信息
    /// </summary>
    private DungeonVipInfoResp dungeonVipInfoResp;
    /// <summary>
    /// Per-dungeon entry counts for the type 1006 dungeons, read by GetSingleDungeonTimes. It is
    /// null until the first DUNGEON_SINGLE_INFO_RESP, and the red point treats that as no entries
    /// used.
    /// </summary>
    private DungeonSingleInfoResp dungeonSingleInfoResp;

    /// <summary>
    /// One entry per (dungeon, layer) pair, built by GetMainLineInfoResp and patched by
    /// OnGetDungeonInfo. GetMainLineLayerInfo, UpdateDramaRedPoint and MainDungeonNeedReset read
    /// it. A missing pair means the server has reported neither a clear nor an entry for that
    /// layer.
    /// </summary>
    private List<DungeonMainLineLayerResp> mainLineLayerInfoList = new List<DungeonMainLineLayerResp>();

    /// <summary>
    /// Purchase rows, looked up by purchase count in GetDungeonBossBuy.
    /// </summary>
    private DungeonBossBuyDataTbl _duneonBossBuyTbl;
    /// <summary>
    ///     副本章节奖励表
    /// </summary>
    private MainLineDungeonAwardTbl _dungeonMainLineAwardTBL;

    /// <summary>
    /// List of the chapter award rows, made in InitChapterAware. Row i holds chapter i+1, so
    /// AllMaxChapter is its count and GetChapterAwareListByChapterNum indexes it with chapter - 1.
    /// </summary>
    private List<DungeonMainLineAward> _dungeonMainLineAwardList;

    /// <summary>
    /// All dungeon details from the last DUNGEON_INFO_RESP, replaced by a new list on each
    /// response.
    /// </summary>
    private List<DungeonDetailInfo> dungeonInfoList;

    /// <summary>
    /// Main-line subset of the last DUNGEON_INFO_RESP. It is null until that response, so
    /// getDoungeonInfo, DungeonHasPassed(int) and GetCurrentActiveDungeonID need it to have
    /// arrived.
    /// </summary>
    private List<DungeonDetailInfo> mainDungeonInfoList;
    /// <summary>
    /// Monster kill progress of the current dungeon, rebuilt by GetDungeonProgress and summed into
    /// allMaxMonNum and allCurMonNum.
    /// </summary>
    private List<MonProgreeInfo> monProInfoList;
    public List<MonProgreeInfo> MonProInfoList
    {
        get
        {
            return monProInfoList;
        }
    }
    /// <summary>
    /// Returns the team boss name for id, or "无" when the table is absent or has no such row, so
    /// callers can show the result directly.
    /// </summary>
    public string GetTeamDungeonNameById(int id)
    {
        if (nTeamBossTbl == null)
            return "无";
        int i = nTeamBossTbl.data.FindIndex(e => e.id == id);
        if (i > -1)
            return nTeamBossTbl.data[i].name;
        else
            return "无";
    }
    /// <summary>
    /// Totals over monProInfoList, recomputed by FlushDungeonPrgressTip. Both are reset to zero
    /// before each sum, so they describe only the latest progress response.
    /// </summary>
    public int allMaxMonNum = 0;
    public int allCurMonNum = 0;

    /// <summary>
    ///     副本需要玩家的清单信息Server
    /// </summary>
    public List<DungeonDetailInfo> BossInfoList = new List<DungeonDetailInfo>();

    /// <summary>
    /// Linear search of the last damage response by member id. Returns 0 both when no response has
    /// arrived and when the id is not listed.
    /// </summary>
    public int GetTeamDungeonDamageValueById(long id)
    {
        if (_teamBossDamageResp == null)
            return 0;

        for (int i = 0; i < _teamBossDamageResp.damage.Length; i++)
        {
            if (_teamBossDamageResp.damage[i].id == id)
            {
                return _teamBossDamageResp.damage[i].damage;
            }
        }
        return 0;
    }
    /// <summary>
    /// Sum of all members' damage in the last response; 0 before any response arrives.
    /// </summary>
    public int GetTeamDungeonAllDamage()
    {
        if (_teamBossDamageResp == null)
            return 0;

        int damage = 0;
        for (int i = 0; i < _teamBossDamageResp.damage.Length; i++)
        {
            damage += _teamBossDamageResp.damage[i].damage;
        }
        return damage;
    }

    /// <summary>
    /// Same lookup as GetTeamDungeonNameById, but returns the whole row, or null.
    /// </summary>
    public TeamBossCfg GetTeamDungeonInfoById(int id)
    {
        if (nTeamBossTbl == null)
            return null;
        int i = nTeamBossTbl.data.FindIndex(e => e.id == id);
        if (i > -1)
            return nTeamBossTbl.data[i];
        else
            return null;
    }

    /// <summary>
    /// 按等级选出默认的组队副本
    /// </summary>
    public TeamBossCfg SelectDefaultDungeon()
    {
        if (nTeamBossTbl != null)
        {
            // Sorts the shared config list in place by minLevel, so every later reader of
            // nTeamBossTbl.data sees this order. List.Sort is not stable, so rows with equal
            // minLevel may swap places.
            nTeamBossTbl.data.Sort(CompareTeamBossByMinLevel);
            TeamBossCfg selected = null;
            // Because the list is now ascending, the last row whose minLevel the player meets
            // wins. With minLevels 10, 30 and 50 and player level 35, the 30 row is chosen.
            for (int i = 0; i < nTeamBossTbl.data.Count; i++)
            {
                if (nTeamBossTbl.data[i].minLevel <= PlayerManager.me.lv)
                {
                    selected = nTeamBossTbl.data[i];
                }
            }
            if (selected != null)
            {
                return selected;
            }
            // No row is unlocked yet, so the lowest-level dungeon is offered. An empty data list
            // would throw here.
            return nTeamBossTbl.data[0];
        }
        return null;
    }

    private static int CompareTeamBossByMinLevel(TeamBossCfg dungeon1, TeamBossCfg dungeon2)
    {
        return dungeon1.minLevel.CompareTo(dungeon2.minLevel);
    }

    /// <summary>
    /// While the dungeon state is 1, it returns the live finish_time, caches it in IndexTime and
    /// resets IndexDp. After the state leaves 1, IndexDp is compared before it is incremented, so
    /// calls 1 to 201 return the cached IndexTime and call 202 onward returns the response's own
    /// finish_time. Returns 0 when no state response is held, for example after
    /// DungeonTeamBossRewareResp has cleared it.
    /// </summary>
    public long GetFinshiTime()
    {
        if (nStateTimeResp == null)
        {
            return 0;
        }
        if (nStateTimeResp.state == 1)
        {
            IndexTime = nStateTimeResp.finish_time;
            IndexDp = 0;
            return nStateTimeResp.finish_time;
        }
        if (IndexDp++ > 200)
        {
            return nStateTimeResp.finish_time;
        }
        return IndexTime;
    }

    /// <summary>
    /// Unlike GetTeamDungeonInfoById, it expects nTeamBossTbl to be loaded; returns null when no
    /// row has the id.
    /// </summary>
    public TeamBossCfg getTeamBossCfg(int id)
    {
        for (int i = 0; i < nTeamBossTbl.data.Count; i++)
        {
            if (nTeamBossTbl.data[i].id == id)
            {
                return nTeamBossTbl.data[i];
            }
        }
        return null;
    }

    /// <summary>
    /// A listed member returns its own state. For an id not in the team, it returns 0 as soon as
    /// any member has a state other than 1 and a position other than 1. Otherwise it returns 1 when
    /// team2_info.state is 0 and the team has at least num members, else 0. That second path reads
    /// nMyTeamInfo, so a team info response must have arrived.
    /// </summary>
    public int getMemberInfoState(long id, int num = 0)
    {
        if (nPlayerTeamMemberInfoList.ContainsKey(id))
        {
            return nPlayerTeamMemberInfoList[id].state;
        }
        // The keys are copied into a list so members can be reached by index; the dictionary is
        // only read in this loop.
        var keys = new List<long>(nPlayerTeamMemberInfoList.Keys);
        for (int i = 0; i < nPlayerTeamMemberInfoList.Count; i++)
        {
            var member = nPlayerTeamMemberInfoList[keys[i]];
            if (member.state != 1 && member.position != 1)
            {
                return 0;
            }
        }
        if (nMyTeamInfo.team2_info.state == 0 && nPlayerTeamMemberInfoList.Count >= num)
        {
            return 1;
        }
        return 0;
    }

    /// <summary>
    /// Returns -1 before any MAP_BOSS_COUNT_RESP, so callers can tell no data from a count of 0.
    /// Each boss entry's type is resolved to a monster config, and num is added when that monster's
    /// type matches; entries with an unknown monster are skipped. Example: entries (A, 2) and (B,
    /// 1), where only A's monster type equals type, give 2.
    /// </summary>
    public int getBossExCount(int type)
    {
        if (nMapBossExCount == null)
        {
            return -1;
        }
        int count = 0;
        for (int i = 0; i < nMapBossExCount.boss.Length; i++)
        {
            var monster = ManagerTemplate<MonsterManager>.instance.getMonsterByMonID(nMapBossExCount.boss[i].type);
            if (monster != null && monster.type == type)
            {
                count += nMapBossExCount.boss[i].num;
            }
        }
        return count;
    }

    /// <summary>
    /// 当前副本子表
    /// </summary>
    public Dictionary<int, int> mLastBTnum = new Dictionary<int, int>();

    /// <summary>
    /// 世界Boss 开放状态信息 没有小于等于0的情况
    /// </summary>
    public bool isWorldBossOpened = false;

    public bool IsAtDungeon = false;

    public int completedDungeonID = 0; //如果玩家进入副本前已通关 completedDungeonID = dungeonID 那么后面就不再检测副本是否已通关了

    /// <summary>
    /// Set true by DungeonHasPassed and by a state-time response whose state is not 1, and false on
    /// entering or leaving. PlayOuitDungeonBT sends the quit request only while it is true.
    /// </summary>
    public bool IsDungeonOver = false;


    #endregion

    #region 字段

    //主线副本信息
    public DungeonMainLineInfoResp mianChapterInfo;

    /// <summary>
    /// Latest Chonglou state. ReceiveFloorState and getDungeonChallengeCountByType(25) derive
    /// remaining tries from its reset counters.
    /// </summary>
    public DungeonChonglouStateResp chongLouStateResp;

    /// <summary>
    /// Used entry counts per boss dungeon. GetBossIdTimes returns null while this is absent, but
    /// bossDungeonChallengeTimes and GetCurrentBossDungeonCanEnterTimes need it to be loaded.
    /// </summary>
    public DungeonBossTimesResp bossTimeResp;

    public DungeonMainLineOneKeyResp nMainLineOneKeyResp;

    public DungeonChonglouBuffResp nDungeonChonglouBuffResp;

    public BuyStaResp nBuyStaResp;

    public BuyStaDataTbl nBuyStaDataTbl;

    /// <summary>
    /// Current dungeon state and finish time. It is set from DUNGEON_STATE_TIME_RESP, replaced by a
    /// built object in TeamBossOver, and set back to null once the team boss reward plane has been
    /// shown.
    /// </summary>
    public DungeonStateTimeResp nStateTimeResp;

    public ExpTemplateTbl nExpTemplateTbl;

    public GetMyPracticeInfoResp nMyPracticeInfoResp;

    public bool IsUpdateMyPracticeInfo;

    public GetPracticeInfoResp nPracticeInfo;

    public GetPracticePlayerDetailResp nPracticePlayerDetailResp;

    public bool IsUpdatePlayerDetail;

    public BuyDungeonPracticeDataTbl nBuyPracticeDataTbl;

    public EnergyBuyDataTbl _enerybuyTbl;

    public DungeonFirstPassAwardResp nFirstPassAward;

    public ActiveSceneTimeTbl nActiveSceneTimeTbl;

    public MapBossCountResp nMapBossExCount;
    /// <summary>
    /// Camp boss state. State 2 triggers the join prompt in ReceiveBossStateEx, and any state other
    /// than 0 counts as open for the siege red point.
    /// </summary>
    public CampBossStateResp nCBSR;

    public int nCurIdDungeon = 0;

    /// <summary>
    /// Template cached by GetCurrentBossDungeonCanEnterTimes on its first call. While it stays set,
    /// later calls reuse it instead of looking up nStateTimeResp.dungeon_id again.
    /// </summary>
    public DungeonTemplate mDt;
    public DungeonDetailInfo mDdi;

    //露天boss
    public OutdoorLineInfoResp mOLIR;
    public BossSearchDataTbl nBSDTbl;
    /// <summary>
    /// Outdoor boss counts per scene, searched by isKillBoss.
    /// </summary>
    public OutdoorMapBossCountResp nOmbc;

    //怪物奇遇
    public CfgadventureTbl _nEncounterTbl;

    public AdventureQueryAllResp nEncounterResp;

    //副本挑战提示
    public DungeonChallengecfgTbl _nDungeonChanllengeTbl;

    public DungeonExtraDataResp nDungeonExtraResp;

    /// <summary>
    /// Last page passed to EncouterPageInfoReq.
    /// </summary>
    private byte mLastPage = 0;

    /// <summary>
    /// True while a sweep runs, as reported by the SAO_DANG_START event. ReLoadEncounter shows no
    /// queued encounter panel while it is set.
    /// </summary>
    private bool isSaoDanging = false;
    //怪物奇遇体力
    public short EncounterEngery = 0;

    //世界boss 相关
    public WorldBossOpenStateResp nWBOSR;

    public WorldBossRankResp nWBRR;

    public DataWorldBossOpenTbl nDWBOTTbl;

    public DataWorldBossPanelInfoTbl nWorldBossPanleTbl;

    public DataWorldBossDamageAwardTbl nWorldBossRewardTbl;

    //BOSS之家
    public BossHomeStateResp bossHomeStateResp;
    public long nThreeTime;

    //组队副本相关
    public PlayerTeam2InfoResp nMyTeamInfo;
    /// <summary>
    /// Team members keyed by player id. MyTeamMembersInfo maintains it according to each response's
    /// way, and OnDispose clears it.
    /// </summary>
    public Dictionary<long, PlayerTeam2MemberInfo> nPlayerTeamMemberInfoList = new Dictionary<long, PlayerTeam2MemberInfo>();
    private DataUndergroundPalaceTbl _dataUndergroundPalaceTbl;
    public PlayerTeam2TimesResp nTeamTimes;
    public DungeonTeamBossStateResp nDungeonTeamStateResp;
    private TeamBossDamageResp _teamBossDamageResp;
    public DungeonWaveInfoResp nDungeonWaveInfoResp;

    //奖励通知
    public MainLineFirstPassResp nMainLineFirstPassResp;
    public DungeonAccmplishedResp nDungeonAccmplishedResp;

    public ChonglouBuffDataTbl nChonglouBuffData;

    public GoldenMineTimesResp timesResp;
    public GoldenMineStateResp stateResp;
    public PkSceneRewardResp PKSettleAccountsResp;
    public PkSceneMyRewardResp PKSettleAccountsMyRewardResp;
    public PkSceneStageResp pkSceneStageResp;
    public PkScenePlayerCountResp pkScenePlayerCountResp;
    public PkScenePlayerResp pkSceneStatus;
    public PkMapRankResp pkRankInfoResp;

    /// <summary>
    /// IndexTime and IndexDp hold GetFinshiTime's cached finish time and the number of calls made
    /// since the state left 1.
    /// </summary>
    public long IndexTime = 0;
    public long IndexDp = 0;

    public TeamBossCfg selectTeamDungeon = null; // 当前选择的组队副本

    /// <summary>
    /// Team boss config. SelectDefaultDungeon reorders its data list in place.
    /// </summary>
    public TeamBossDataTbl nTeamBossTbl = null;

    /// <summary>
    ///     副本奖励统计
    /// </summary>
    public List<TeamBossGoods> nListDungeonReward = new List<TeamBossGoods>();

    /// <summary>
    ///     野外世界Boss奖励信息
    /// </summary>
    private WorldBossDamaRewardResp worldBossRewardResp;

    public WorldBossDamaRewardResp GetSJBSRewardResp
    {
        get
        {
            return worldBossRewardResp;
        }
    }

    #endregion
    /// <summary>
    /// None of these flags is assigned in this class. is_BSZJ_Click and is_HHSY_Click turn their
    /// red points off in UpdateShineFor_RiChang once set.
    /// </summary>
    public bool iS_GWGC_Click = false;
    public bool iS_SJBS_Click = false;
    public bool is_BSZJ_Click = false;
    public bool is_HHSY_Click = false;
    /// <summary>
    /// Last boss map state. State 1 or 2 lights the boss home red point and can open the CampWar
    /// panel.
    /// </summary>
    private BossMapStateResp bmsr_ss;

    /// <summary>
    /// 副本额外信息
    /// </summary>
    public DungeonAdventureInfoResp _encounterLeftInfoResp;

    #region
    /// <summary>
    /// Clears the team member map and sets isShow30 back to true, so the first-scene extras in
    /// LoadScene run again after a later OnInit. It then unregisters the handlers with the same
    /// command codes and delegates OnInit used.
    /// </summary>
    protected override void OnDispose()
    {
        nPlayerTeamMemberInfoList.Clear();
        isShow30 = true;
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.DUNGEON_INFO_RESP, ReceivedLatestDungeonInfos);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.DUNGEON_MAIN_LINE_INFO_RESP, ReceivedDungeonEnterTimeAndChapterAware);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.DUNGEON_PROGRESS_RESP, GetDungeonProgress);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.DUNGEON_ACCMPLISHED_RESP, DungeonHasPassed);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.DUNGEON_ENTER_RESP, DungeonEnterResp);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.DUNGEON_LEAVE_RESP, DungeonLeaveResp);
        EventManager.instance.RemoveEventListener(EventManager.instance, "SCENE_PREPARED", LoadScene);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.DUNGEON_REWARD_STATISTICS_RESP, OnDungeonRewardStatisticsResp);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.DUNGEON_CHONGLOU_STATE_RESP, ReceiveFloorState);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.DUNGEON_BOSS_TIMES_RESP, ReceiveBossCiShu);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.DUNGEON_MAIN_LINE_ONE_KEY_RESP, ReceiveMainLineOneKey);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.DUNGEON_CHONGLOU_BUFF_RESP, ReceiveChonglouBuffResp);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.BUY_STA_RESP, ReceiveBuyStaResp);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.DUNGEON_STATE_TIME_RESP, ReceiveStatTimeResp);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.GET_MY_PRACTICE_INFO_RESP, ReceiveMyPracticeInfoResp);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.GET_PRACTICE_PLAYER_DETAIL_RESP, ReceiveMyPracticePlayerDetailoResp);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.GET_PRACTICE_INFO_RESP, ReceivePracticeInfoResp);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.PRACTICE_FIGHT_LOC_RESP, ReceivePracticeFightOver);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.MAP_BOSS_COUNT_RESP, ReceiveBossExCount);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.BOSS_MAP_STATE_RESP, ReceiveBossMapState);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.CAMP_BOSS_STATE_RESP, ReceiveBossStateEx);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.OUTDOOR_LINE_INFO_RESP, ReceiveOutdoorLineInfo);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.OUTDOOR_MAP_BOSS_COUNT_RESP, ReceiveOutdoorMapBoss);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.ADVENTURE_QUERY_ALL_RESP, EncounterPageInfoResp);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.ADVENTURE_ACTIVE_RESP, ShowNewEncouter);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.DUNGEON_ADVENTURE_INFO_RESP, EncouterLeftPanelInfo);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.DUNGEON_EXTRA_DATA_RESP, DungeonExtraInfo);
        EventManager.instance.RemoveEventListener(EventManager.instance, "SAO_DANG_START", SaoDangStart);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.WORLD_BOSS_OPEN_STATE_RESP, WorldBossOpenState);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.WORLD_BOSS_RANK_RESP, WorldBossRankState);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.PLAYER_TEAM2_MEMBERS_RESP, MyTeamMembersInfo);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.PLAYER_TEAM2_INFO_RESP, MyTeamInfo);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.PLAYER_TEAM2_START_RESP, TeamStartInfo);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.PLAYER_TEAM2_TIMES_RESP, TeamTimece);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.DUNGEON_TEAM_BOSS_STATE_RESP, TeamStateResp);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.DUNGEON_TEAM_BOSS_OVER_RESP, TeamBossOver);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.DUNGEON_WAVE_INFO_RESP, DungeonWaveInfo);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.WORLD_BOSS_DAMA_REWARD_RESP, WorldBossRewardResp);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.DUNGEON_REWARD_RESP, DungeonRewareResp);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.DUNGEON_TEAM_BOSS_REWARD_RESP, DungeonTeamBossRewareResp);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.GOLDEN_MINE_TIMES_RESP, GoldenMineTimes);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.GOLDEN_MINE_STATE_RESP, GoldenMineState);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.TEAM_BOSS_DAMAGE_RESP, TeamDungeonDamagerValueResp);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.PK_SCENE_STAGE_RESP, pkSceneStage);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.PK_SCENE_PLAYER_RESP, PkScenePlayerCallback);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.PK_SCENE_REWARD_RESP, GetPkRanking);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.PK_SCENE_MY_REWARD_RESP, GetPkMyRanking);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.DUNGEON_MAIN_LINE_INFO_RESP, GetMainLineInfoResp);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.DUNGEON_MAIN_LINE_LAYER_RESP, OnGetDungeonInfo);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.BOSS_HOME_STATE_RESP, OnGetBossHomeState);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.PK_MAP_RANK_RESP, GetPkRankInfoResp);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.DUNGEON_BOSS_ONE_KEY_RESP, OnGetDungeonBossOneKeyReward);
        ProtocolManager.instance.RemoveProtocolListent(32079, OnGetVipDungeonInfo);
        EventManager.instance.RemoveEventListener(PlayerManager.instance, "UPDATE_PLAYER_INFO_VIP", OnVipChange);
        EventManager.instance.RemoveEventListener(EventManager.instance, "UPDATE_PLAYER_LV", OnLvChange);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.DUNGEON_SINGLE_INFO_RESP, OnGetPersonalDungeonInfo);
    }
    #endregion

    #region

    /// <summary>
    /// Tables are loaded before any listener is registered, so handlers added afterwards find them
    /// loaded. _dungeonTBL and the award table must also be set before InitChapter and
    /// InitChapterAware group them.
    /// </summary>
    protected override void OnInit()
    {
        _pkKingDataTbl = ConfigDataManage.getInstance().DataPkKingTbl;
        pkDataTbl = ConfigDataManage.getInstance().DataPkKingRewardTbl;

        nChonglouBuffData = ConfigDataManage.getInstance().ChonglouBuffDataTbl;
        _dataUndergroundPalaceTbl = ConfigDataManage.getInstance().DataUndergroundPalaceTbl;
        nTeamBossTbl = ConfigDataManage.getInstance().TeamBossDataTbl;
        nBSDTbl = ConfigDataManage.getInstance().BossSearchDataTbl;
        nWorldBossPanleTbl = ConfigDataManage.getInstance().DataWorldBossPanelInfoTbl;
        nWorldBossRewardTbl = ConfigDataManage.getInstance().DataWorldBossDamageAwardTbl;

        _dungeonTBL = ConfigDataManage.getInstance().DungeonTbl;
        InitChapter();

        nBuyStaDataTbl = ConfigDataManage.getInstance().BuyStaDataTbl;

        _enerybuyTbl = ConfigDataManage.getInstance().EnergyBuyDataTbl;

        nActiveSceneTimeTbl = ConfigDataManage.getInstance().ActiveSceneTimeTbl;

        _nEncounterTbl = ConfigDataManage.getInstance().CfgadventureTbl;

        _nDungeonChanllengeTbl = ConfigDataManage.getInstance().DungeonChallengecfgTbl;

        _duneonBossBuyTbl = ConfigDataManage.getInstance().DungeonBossBuyDataTbl;
        _dungeonMainLineAwardTBL = ConfigDataManage.getInstance().MainLineDungeonAwardTbl;
        InitChapterAware();

        ProtocolManager.instance.AddProtocolListent(CommandCode.DUNGEON_INFO_RESP, ReceivedLatestDungeonInfos);
        // Two handlers are registered for DUNGEON_MAIN_LINE_INFO_RESP.
        // ReceivedDungeonEnterTimeAndChapterAware keeps the response as mianChapterInfo, and
        // GetMainLineInfoResp rebuilds the per-layer list from it.
        ProtocolManager.instance.AddProtocolListent(CommandCode.DUNGEON_MAIN_LINE_INFO_RESP, ReceivedDungeonEnterTimeAndChapterAware);
        ProtocolManager.instance.AddProtocolListent(CommandCode.DUNGEON_PROGRESS_RESP, GetDungeonProgress);
        ProtocolManager.instance.AddProtocolListent(CommandCode.DUNGEON_ACCMPLISHED_RESP, DungeonHasPassed);
        ProtocolManager.instance.AddProtocolListent(CommandCode.DUNGEON_ENTER_RESP, DungeonEnterResp);
        ProtocolManager.instance.AddProtocolListent(CommandCode.DUNGEON_LEAVE_RESP, DungeonLeaveResp);
        ProtocolManager.instance.AddProtocolListent(CommandCode.DUNGEON_WHERE_IS_MON_RESP, DungeonCurMonPosResp);
        EventManager.instance.AddEventListener(EventManager.instance, "SCENE_PREPARED", LoadScene);
        ProtocolManager.instance.AddProtocolListent(CommandCode.DUNGEON_REWARD_STATISTICS_RESP, OnDungeonRewardStatisticsResp);
        ProtocolManager.instance.AddProtocolListent(CommandCode.DUNGEON_CHONGLOU_STATE_RESP, ReceiveFloorState);
        ProtocolManager.instance.AddProtocolListent(CommandCode.DUNGEON_BOSS_TIMES_RESP, ReceiveBossCiShu);
        ProtocolManager.instance.AddProtocolListent(CommandCode.DUNGEON_MAIN_LINE_ONE_KEY_RESP, ReceiveMainLineOneKey);
        ProtocolManager.instance.AddProtocolListent(CommandCode.DUNGEON_CHONGLOU_BUFF_RESP, ReceiveChonglouBuffResp);
        ProtocolManager.instance.AddProtocolListent(CommandCode.BUY_STA_RESP, ReceiveBuyStaResp);
        ProtocolManager.instance.AddProtocolListent(CommandCode.DUNGEON_STATE_TIME_RESP, ReceiveStatTimeResp);
        ProtocolManager.instance.AddProtocolListent(CommandCode.GET_MY_PRACTICE_INFO_RESP, ReceiveMyPracticeInfoResp);
        ProtocolManager.instance.AddProtocolListent(CommandCode.GET_PRACTICE_PLAYER_DETAIL_RESP, ReceiveMyPracticePlayerDetailoResp);
        ProtocolManager.instance.AddProtocolListent(CommandCode.GET_PRACTICE_INFO_RESP, ReceivePracticeInfoResp);
        ProtocolManager.instance.AddProtocolListent(CommandCode.PRACTICE_FIGHT_LOC_RESP, ReceivePracticeFightOver);
        ProtocolManager.instance.AddProtocolListent(CommandCode.MAP_BOSS_COUNT_RESP, ReceiveBossExCount);
        ProtocolManager.instance.AddProtocolListent(CommandCode.BOSS_MAP_STATE_RESP, ReceiveBossMapState);
        ProtocolManager.instance.AddProtocolListent(CommandCode.CAMP_BOSS_STATE_RESP, ReceiveBossStateEx);
        ProtocolManager.instance.AddProtocolListent(CommandCode.OUTDOOR_LINE_INFO_RESP, ReceiveOutdoorLineInfo);
        ProtocolManager.instance.AddProtocolListent(CommandCode.OUTDOOR_MAP_BOSS_COUNT_RESP, ReceiveOutdoorMapBoss);
        ProtocolManager.instance.AddProtocolListent(CommandCode.ADVENTURE_QUERY_ALL_RESP, EncounterPageInfoResp);
        ProtocolManager.instance.AddProtocolListent(CommandCode.ADVENTURE_ACTIVE_RESP, ShowNewEncouter);
        ProtocolManager.instance.AddProtocolListent(CommandCode.DUNGEON_ADVENTURE_INFO_RESP, EncouterLeftPanelInfo);
        ProtocolManager.instance.AddProtocolListent(CommandCode.DUNGEON_EXTRA_DATA_RESP, DungeonExtraInfo);
        EventManager.instance.AddEventListener(EventManager.instance, "SAO_DANG_START", SaoDangStart);
        ProtocolManager.instance.AddProtocolListent(CommandCode.WORLD_BOSS_OPEN_STATE_RESP, WorldBossOpenState);
        ProtocolManager.instance.AddProtocolListent(CommandCode.WORLD_BOSS_RANK_RESP, WorldBossRankState);
        ProtocolManager.instance.AddProtocolListent(CommandCode.PLAYER_TEAM2_MEMBERS_RESP, MyTeamMembersInfo);
        ProtocolManager.instance.AddProtocolListent(CommandCode.PLAYER_TEAM2_INFO_RESP, MyTeamInfo);
        ProtocolManager.instance.AddProtocolListent(CommandCode.PLAYER_TEAM2_START_RESP, TeamStartInfo);
        ProtocolManager.instance.AddProtocolListent(CommandCode.PLAYER_TEAM2_TIMES_RESP, TeamTimece);
        ProtocolManager.instance.AddProtocolListent(CommandCode.DUNGEON_TEAM_BOSS_STATE_RESP, TeamStateResp);
        ProtocolManager.instance.AddProtocolListent(CommandCode.DUNGEON_TEAM_BOSS_OVER_RESP, TeamBossOver);
        ProtocolManager.instance.AddProtocolListent(CommandCode.DUNGEON_WAVE_INFO_RESP, DungeonWaveInfo);
        ProtocolManager.instance.AddProtocolListent(CommandCode.WORLD_BOSS_DAMA_REWARD_RESP, WorldBossRewardResp);
        ProtocolManager.instance.AddProtocolListent(CommandCode.DUNGEON_REWARD_RESP, DungeonRewareResp);
        ProtocolManager.instance.AddProtocolListent(CommandCode.DUNGEON_TEAM_BOSS_REWARD_RESP, DungeonTeamBossRewareResp);
        ProtocolManager.instance.AddProtocolListent(CommandCode.GOLDEN_MINE_TIMES_RESP, GoldenMineTimes);
        ProtocolManager.instance.AddProtocolListent(CommandCode.GOLDEN_MINE_STATE_RESP, GoldenMineState);
        ProtocolManager.instance.AddProtocolListent(CommandCode.TEAM_BOSS_DAMAGE_RESP, TeamDungeonDamagerValueResp);
        ProtocolManager.instance.AddProtocolListent(CommandCode.PK_SCENE_STAGE_RESP, pkSceneStage);
        ProtocolManager.instance.AddProtocolListent(CommandCode.PK_SCENE_PLAYER_RESP, PkScenePlayerCallback);
        ProtocolManager.instance.AddProtocolListent(CommandCode.PK_SCENE_REWARD_RESP, GetPkRanking);
        ProtocolManager.instance.AddProtocolListent(CommandCode.PK_SCENE_MY_REWARD_RESP, GetPkMyRanking);
        ProtocolManager.instance.AddProtocolListent(CommandCode.DUNGEON_MAIN_LINE_INFO_RESP, GetMainLineInfoResp);
        ProtocolManager.instance.AddProtocolListent(CommandCode.DUNGEON_MAIN_LINE_LAYER_RESP, OnGetDungeonInfo);
        ProtocolManager.instance.AddProtocolListent(CommandCode.BOSS_HOME_STATE_RESP, OnGetBossHomeState);
        ProtocolManager.instance.AddProtocolListent(CommandCode.PK_MAP_RANK_RESP, GetPkRankInfoResp);
        ProtocolManager.instance.AddProtocolListent(CommandCode.DUNGEON_BOSS_ONE_KEY_RESP, OnGetDungeonBossOneKeyReward);
        // 32079 is passed as a raw command code; its handler stores the VIP dungeon counts.
        ProtocolManager.instance.AddProtocolListent(32079, OnGetVipDungeonInfo);
        // The VIP event is registered with PlayerManager.instance as the sender, unlike the
        // others, which use EventManager.instance. OnDispose removes it with the same sender.
        EventManager.instance.AddEventListener(PlayerManager.instance, "UPDATE_PLAYER_INFO_VIP", OnVipChange);
        EventManager.instance.AddEventListener(EventManager.instance, "UPDATE_PLAYER_LV", OnLvChange);
        ProtocolManager.instance.AddProtocolListent(CommandCode.DUNGEON_SINGLE_INFO_RESP, OnGetPersonalDungeonInfo);
    }
    #endregion
    /// <summary>
    /// A nonzero result code leaves the previous damage data in place. On success the response
    /// replaces it and TEAM_DUNGEONS_DAMAGE_UPDATE is dispatched with this manager as sender.
    /// </summary>
    private void TeamDungeonDamagerValueResp(params object[] args)
    {
        if ((int)args[0] != 0)
        {
            return;
        }
        _teamBossDamageResp = args[1] as TeamBossDamageResp;
        EventManager.instance.DispatchEvent(instance, "TEAM_DUNGEONS_DAMAGE_UPDATE");
    }

    private void OnGetBossHomeState(params object[] args)
    {
        if ((int)args[0] == 0)
        {
            bossHomeStateResp = args[1] as BossHomeStateResp;
        }
    }

    /// <summary>
    /// Seconds from server time to bossHomeStateResp.time, or 0 when no state is held. It turns
    /// negative once that time has passed; time 1000 at server time 940 gives 60.
    /// </summary>
    public int GetBossHomeLeftTime()
    {
        if (bossHomeStateResp == null)
        {
            return 0;
        }
        var leftTime = bossHomeStateResp.time - (int)TimeManager.instance.CurServerTimeSec();
        return leftTime;
    }

    /// <summary>
    /// The ranking is stored whatever the scene, but the panel is only opened and filled in scene
    /// type 13, which LoadScene maps to KingPK.
    /// </summary>
    public void GetPkRanking(params object[] args)
    {
        if ((int)args[0] != 0)
        {
            return;
        }
        PKSettleAccountsResp = args[1] as PkSceneRewardResp;
        if (MapSceneManager.instance.getCurMapInfo().sceneType != 13)
        {
            return;
        }
        UIManager.instance.ShowUIPanel(ResConfig.PK_RANKING_PANEL, true);
        var panel = UIManager.instance.getPanel(ResConfig.PK_RANKING_PANEL);
        if (panel == null)
        {
            return;
        }
        var rankingPanel = panel as PkRankingPanel;
        if (rankingPanel == null)
        {
            return;
        }
        rankingPanel.SetData(PKSettleAccountsResp);
    }

    /// <summary>
    /// Unlike GetPkRanking, it never opens the panel. It only fills the personal rank fields when
    /// the ranking panel is already open in scene type 13.
    /// </summary>
    public void GetPkMyRanking(params object[] args)
    {
        if ((int)args[0] != 0)
        {
            return;
        }
        PKSettleAccountsMyRewardResp = args[1] as PkSceneMyRewardResp;
        if (MapSceneManager.instance.getCurMapInfo().sceneType != 13)
        {
            return;
        }
        var panel = UIManager.instance.getPanel(ResConfig.PK_RANKING_PANEL);
        if (panel == null)
        {
            return;
        }
        var rankingPanel = panel as PkRankingPanel;
        if (rankingPanel == null)
        {
            return;
        }
        rankingPanel.myRankingItem.SetInfo(PKSettleAccountsMyRewardResp.rank);
        rankingPanel.MyRankingLabel.text = "我的排名：" + PKSettleAccountsMyRewardResp.rank.rank + "名";
        rankingPanel.MyRewardLabel.text = "排名获得的战功：" + PKSettleAccountsMyRewardResp.rank.reward;
    }


    /// <summary>
    /// pk王的层数id
    /// </summary>
    public CfgPkKing getPkDataByLayer(int _layer)
    {
        // Matches the layer against the row id. Returns null when the table is absent or no row
        // has that id.
        if (_pkKingDataTbl != null)
        {
            return _pkKingDataTbl.data.Find(h => h.id == _layer);
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// PK场景玩家复活时间
    /// </summary>
    /// <param name="args"></param>
    private void PkScenePlayerCallback(params object[] args)
    {
        pkSceneStatus = args[1] as PkScenePlayerResp;
    }

    private void GetPkRankInfoResp(params object[] args)
    {
        pkRankInfoResp = args[1] as PkMapRankResp;
        var mDungeonScenePlane = (DungeonScenePlane)UIManager.instance.getPanel("UI/Prefab/Dungeons/DungeonScenePlane");
        if (mDungeonScenePlane != null)
            mDungeonScenePlane.SetKillRankInfo();
    }

    /// <summary>
    /// Rebuilds mainLineLayerInfoList by merging two arrays of the response on (dungeon, layer).
    /// dungeon_info supplies my_time, and daily_times supplies today_time, times and extra_times. A
    /// pair present in both arrays ends up as one entry carrying both sets of fields; a pair in
    /// only one array leaves the other fields at their defaults. The drama red point is then
    /// recomputed from the new list.
    /// </summary>
    private void GetMainLineInfoResp(params object[] args)
    {
        dungeonMainLineInfo = args[1] as DungeonMainLineInfoResp;
        // Clearing first drops layers absent from this response, so the list mirrors the server
        // snapshot instead of accumulating entries.
        mainLineLayerInfoList.Clear();
        DungeonLayer dtItemTemp = null;
        DungeonMainLineLayerResp layInfo = null;
        for (int i = 0; i < dungeonMainLineInfo.dungeon_info.Length; i++)
        {
            dtItemTemp = dungeonMainLineInfo.dungeon_info[i];
            layInfo = mainLineLayerInfoList.Find(e => e.dungeon == dtItemTemp.dungeon_id && e.layer == dtItemTemp.layer);
            if (layInfo == null)
            {
                layInfo = new DungeonMainLineLayerResp();
                mainLineLayerInfoList.Add(layInfo);
            }
            layInfo.dungeon = dtItemTemp.dungeon_id;
            layInfo.layer = dtItemTemp.layer;
            layInfo.my_time = dtItemTemp.time;
        }
        IdLayerTimes iTimes = null;
        for (int k = 0; k < dungeonMainLineInfo.daily_times.Length; k++)
        {
            iTimes = dungeonMainLineInfo.daily_times[k];
            layInfo = mainLineLayerInfoList.Find(e => e.dungeon == iTimes.dungeon_id && e.layer == iTimes.layer);
            if (layInfo == null)
            {
                layInfo = new DungeonMainLineLayerResp();
                mainLineLayerInfoList.Add(layInfo);
            }
            layInfo.dungeon = iTimes.dungeon_id;
            layInfo.layer = iTimes.layer;
            layInfo.today_time = iTimes.time;
            layInfo.times = iTimes.times;
            layInfo.extra_times = iTimes.extra_times;
        }
        UpdateDramaRedPoint();
    }

    /// <summary>
    /// Patches one layer. A known (dungeon, layer) gets its counters, times and best record
    /// overwritten; an unknown one is added as the response object itself. Listeners receive
    /// UPDATE_DUNGEON_LAYER_INFO before the red point is recomputed.
    /// </summary>
    private void OnGetDungeonInfo(params object[] args)
    {
        layerInfoResp = args[1] as DungeonMainLineLayerResp;
        var layInfo = mainLineLayerInfoList.Find(e => e.dungeon == layerInfoResp.dungeon && e.layer == layerInfoResp.layer);
        if (layInfo == null)
        {
            mainLineLayerInfoList.Add(layerInfoResp);
        }
        else
        {
            layInfo.times = layerInfoResp.times;
            layInfo.extra_times = layerInfoResp.extra_times;
            layInfo.my_time = layerInfoResp.my_time;
            layInfo.today_time = layerInfoResp.today_time;
            layInfo.best_time = layerInfoResp.best_time;
            layInfo.best_name = layerInfoResp.best_name;
        }
        EventManager.Dispatch(instance, "UPDATE_DUNGEON_LAYER_INFO");
        UpdateDramaRedPoint();
    }

    /// <summary>
    /// Row whose count equals the purchase count; null if the table has no such row.
    /// </summary>
    public DungeonBossBuy GetDungeonBossBuy(int count)
    {
        return _duneonBossBuyTbl.data.Find(e => e.count == count);
    }

    public CfgUndergroundPalace GetUndergroundPalaceData(int id)
    {
        return _dataUndergroundPalaceTbl.data.Find(item => item.id == id);
    }

    /// <summary>
    /// Sets FB_DRAMA_DUNGEON to 1 when at least one type 1002 layer can still be entered today,
    /// else 0. A layer above the first is skipped until its previous layer has a nonzero my_time.
    /// The allowance is enterCount, plus mainExtraTimesTime.times while now is strictly inside the
    /// extra-times window; in that window extra_times are also added to the used count.
    /// </summary>
    public void UpdateDramaRedPoint()
    {
        List<DungeonTemplate> dungeonTemplates = GetDungeonsByType(1002);
        int count = 0;
        for (int i = 0; i < dungeonTemplates.Count; ++i)
        {
            var temp = dungeonTemplates[i];
            var mainLine = ManagerTemplate<DungeonsManager>.instance.GetMainLineLayerInfo(temp.dungeonId, temp.dungeonLayer);
            if (temp.dungeonLayer != 1)
            {
                var mainLinePrevious = ManagerTemplate<DungeonsManager>.instance.GetMainLineLayerInfo(temp.dungeonId, temp.dungeonLayer - 1);
                //清除单层条件
                if (mainLinePrevious == null || mainLinePrevious.my_time == 0)
                {
                    continue;
                }
            }
            int timesDaily = 0;//玩家今日该副本挑战次数
            if (mainLine != null)
            {
                timesDaily = mainLine.times;
            }
            // Divided by 1000 so it is on the same seconds scale as the window's startTime and
            // endTime.
            var now = TimeManager.instance.CurServerTime() / 1000;
            int dailyTimes = temp.enterCount;//该副本可挑战次数
            //活动期间增加挑战次数
            if (temp.mainExtraTimesTime.startTime < now && now < temp.mainExtraTimesTime.endTime)
            {
                if (mainLine != null)
                {
                    timesDaily += mainLine.extra_times;
                }
                // Example: enterCount 2 with an active window giving 1 extra allows 3. With times
                // 2 and extra_times 0 used, 2 < 3 lights the point.
                dailyTimes += temp.mainExtraTimesTime.times;
            }

            // A layer the player has cleared only needs entries left. An uncleared layer also
            // needs the current main task's mainId to be past reqMainTask, and the level and inner
            // level to meet the template. The next layer therefore counts once it becomes
            // reachable.
            if (mainLine != null && mainLine.my_time != 0)
            {
                if (timesDaily < dailyTimes)
                {
                    count = 1;
                    break;
                }
            }
            else
            {
                var mainTask = ManagerTemplate<TaskManager>.instance.FindMainTask();
                if (mainTask != null)
                {
                    var taskCfg = ManagerTemplate<TaskManager>.instance.GetTaskDetail(mainTask.tid);
                    //条件支持下一层副本开启的情况
                    if (temp.reqMainTask < taskCfg.mainId && temp.reqLevel <= PlayerManager.me.lv && temp.innerLevel <= PlayerManager.me.inner_lv)
                    {
                        if (timesDaily < dailyTimes)
                        {
                            count = 1;
                            break;
                        }

                    }
                }
            }
        }
        ManagerTemplate<RedPointManager>.instance.updateRedPoint("FB_DRAMA_DUNGEON", count);
    }

    /// <summary>
    /// Null when no response has mentioned this (dungeon, layer). Callers here treat that as zero
    /// entries used and not cleared.
    /// </summary>
    public DungeonMainLineLayerResp GetMainLineLayerInfo(int dungeonId, int layer = 1)
    {
        return mainLineLayerInfoList.Find(e => e.dungeon == dungeonId && e.layer == layer);
    }

    /// <summary>
    /// Refreshes the reward panel if it is open and re-evaluates the daily red points, whose world
    /// boss reward check reads this response for claimable rows.
    /// </summary>
    private void WorldBossRewardResp(params object[] args)
    {
        worldBossRewardResp = args[1] as WorldBossDamaRewardResp;
        var mWorldBossRewardView = (WorldBossRewardView)UIManager.instance.getPanel("UI/Prefab/ExcitingAct/WorldBossRewardPanel");
        if (mWorldBossRewardView != null)
            mWorldBossRewardView.UpdateView();
        UpdateShineFor_RiChang();
    }

    /// <summary>
    /// 通过波数data，拿到奖励
    /// </summary>
    public WbDmaType GetWorldBossReward(int cfgid)
    {
        // Matches the reward row by its cfg_dam id. Returns null before any reward response and
        // when no row matches.
        if (worldBossRewardResp == null)
        {
            return null;
        }
        for (int i = 0; i < worldBossRewardResp.rewards.Length; i++)
        {
            if (worldBossRewardResp.rewards[i].cfg_dam == cfgid)
            {
                return worldBossRewardResp.rewards[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Buff row for a level; null when the level is not in the table.
    /// </summary>
    public ChonglouBuff getChongBuff(int lev)
    {
        return nChonglouBuffData.data.Find(e => e.level == lev);
    }
    #region 奖励

    /// <summary>
    /// Shows the team boss result through the ordinary end plane. After a delay, the reward
    /// response is turned into a DungeonRewardResp with star 0, no curs, and all rewards in one
    /// GoodsIndex at index 0. The response travels as the delayed call's argument, and the 10 is
    /// passed to AddDelay unchanged.
    /// </summary>
    private void DungeonTeamBossRewareResp(params object[] args)
    {
        if ((int)args[0] != 0)
        {
            return;
        }
        DelayCallManager.Instance().AddDelay(delegate(object msgArg)
        {
            var mDungeonScenePlane = (DungeonScenePlane)(UIManager.instance.getPanel("UI/Prefab/Dungeons/DungeonScenePlane"));
            if (mDungeonScenePlane == null)
                return;

            var drr = msgArg as DungeonTeamBossRewardResp;
            if (drr == null)
            {
                return;
            }
            var dr = new DungeonRewardResp();
            // Uses nStateTimeResp.finish_time when TeamBossOver has set it, otherwise the seconds
            // left to nDungeonTeamStateResp.end_time. Either way the value is cast to short, so
            // anything outside -32768 to 32767 wraps. Both fields are read when the delay fires,
            // not when the response arrived.
            dr.time = (short)(nStateTimeResp == null ? (nDungeonTeamStateResp.end_time - TimeManager.instance.CurServerTimeSec()) : nStateTimeResp.finish_time);
            dr.star = 0;
            dr.curs = new CursIndex[0];

            var temp = new GoodsIndex();
            temp.index = 0;
            temp.goods = new TeamBossGoods[drr.rewards.Length];
            for (int i = 0, max = drr.rewards.Length; i < max; i++)
            {
                temp.goods[i] = drr.rewards[i];
            }
            dr.goods = new GoodsIndex[1] { temp };
            mDungeonScenePlane.ShowEndPlane(dr);
            // Clearing the state afterwards makes GetFinshiTime return 0, and the next team run
            // starts without an old finish time.
            nStateTimeResp = null;
        }, args[1], 10);
    }

    /// <summary>
    /// Delays the end plane with the same AddDelay call as the team variant. If the scene plane has
    /// been closed by then, the rewards are not shown.
    /// </summary>
    private void DungeonRewareResp(params object[] args)
    {
        if ((int)args[0] != 0)
        {
            return;
        }
        DelayCallManager.Instance().AddDelay(delegate(object msgArg)
        {
            var mDungeonScenePlane = (DungeonScenePlane)(UIManager.instance.getPanel("UI/Prefab/Dungeons/DungeonScenePlane"));
            if (mDungeonScenePlane == null)
                return;

            var dr = msgArg as DungeonRewardResp;
            if (dr == null)
            {
                return;
            }
            mDungeonScenePlane.ShowEndPlane(dr);
        }, args[1], 10);
    }
    #endregion
    #region 神秘砸蛋
    /// <summary>
    /// Stores the mine's used and maximum times, asks the main panel to refresh its activity
    /// buttons, and recomputes the GOLD_DIGGER red point.
    /// </summary>
    private void GoldenMineTimes(params object[] args)
    {
        if ((int)args[0] != 0)
        {
            return;
        }
        timesResp = args[1] as GoldenMineTimesResp;
        EventManager.instance.DispatchEvent(EventManager.instance, "SET_MAIN_PANEL_ACTIVITY_FUNCTION_UNIT");
        SeGoldentRedPoint();
    }
    /// <summary>
    /// The point needs all three: UI 85 open, max_times - times above 0, and a mine state of 1.
    /// timesResp is dereferenced directly, so the times response must arrive before GoldenMineState
    /// calls this. stateResp may still be null, which counts as closed.
    /// </summary>
    private void SeGoldentRedPoint()
    {
        bool isopen = PlayerManager.instance.isOpenUI(85);
        bool isEnough = timesResp.max_times - timesResp.times > 0;
        bool isOpen = stateResp != null && stateResp.state == 1;
        ManagerTemplate<RedPointManager>.instance.updateRedPoint("GOLD_DIGGER", isopen && isEnough && isOpen);
    }
    /// <summary>
    /// Any state other than 1 stops after the red point and button refresh; state 1 also shows the
    /// double-output prompt.
    /// </summary>
    private void GoldenMineState(params object[] args)
    {
        if ((int)args[0] != 0)
        {
            return;
        }
        stateResp = args[1] as GoldenMineStateResp;
        SeGoldentRedPoint();
        EventManager.instance.DispatchEvent(EventManager.instance, "SET_MAIN_PANEL_ACTIVITY_FUNCTION_UNIT");
        if (stateResp.state != 1)
        {
            return;
        }
        DoubleActivityReady();
    }
    private void EnterGoldMineCallBack(params object[] args)
    {
        ((INotifier)Facade.Instance).SendNotification("ENTER_GOLDEN_MINE_CALLBACK");
    }
    #endregion
    #region PK之王
    private void EnterKingOfPkCallBack(params object[] args)
    {
        ((INotifier)Facade.Instance).SendNotification("ENTER_KING_OF_PK_CALLBACK");
    }

    /// <summary>
    /// Stage 1 shows the entry prompt and refreshes the PK red point. Every successful stage update
    /// also refreshes the PK panel and the main panel's activity buttons.
    /// </summary>
    private void pkSceneStage(params object[] args)
    {
        if ((int)args[0] != 0)
        {
            return;
        }
        pkSceneStageResp = args[1] as PkSceneStageResp;
        if (pkSceneStageResp.stage == 1)
        {
            PkReady();
            PKSceneLogic.SendPKRedPoint();
        }
        EventManager.instance.DispatchEvent(EventManager.instance, "ON_REFRESH_PK_KING_PANEL");
        EventManager.instance.DispatchEvent(EventManager.instance, "SET_MAIN_PANEL_ACTIVITY_FUNCTION_UNIT");
    }



    private void PkScenePlayerCount(params object[] args)
    {
        pkScenePlayerCountResp = args[1] as PkScenePlayerCountResp;
    }

    /// <summary>
    /// Shows the shared tip panel only when function 84 is owned. OK closes the panel and sends
    /// ENTER_PK through DungeonsCommand.
    /// </summary>
    private void PkReady()
    {
        if (!PlayerManager.instance.CheckOwnFunction(84))
        {
            return;
        }
        var panel = UIManager.instance.ShowUIPanel(ResConfig.COMMON_TIP_PANEL, true, string.Empty, 0, null, 100, true);
        if (panel == null)
        {
            return;
        }
        var tipPanel = panel.GetComponent<TipPanel>();
        tipPanel.SetTips("[20ff00]PK之王[f9efc6]活动开启啦！\n[f9efc6]荣誉点数、限时称号等你来拿");
        tipPanel.OnClickedOK = OnEnterPk;
    }

    private void OnEnterPk()
    {
        UIManager.instance.CloseUIPanel(ResConfig.COMMON_TIP_PANEL, true);
        var enterReq = new PkMapEnterReq();
        ((INotifier)Facade.Instance).SendNotification(DungeonsCommand.NAME, enterReq, "ENTER_PK");
    }

    /// <summary>
    /// Same prompt pattern, gated on function 85. OK closes the tip and sends ENTER_GOLDEN_MINE.
    /// </summary>
    private void DoubleActivityReady()
    {
        if (!PlayerManager.instance.CheckOwnFunction(85))
        {
            return;
        }
        var panel = UIManager.instance.ShowUIPanel(ResConfig.COMMON_TIP_PANEL, true, string.Empty, 0, null, 100, true);
        if (panel == null)
        {
            return;
        }
        var tipPanel = panel.GetComponent<TipPanel>();
        tipPanel.SetTips("黄金矿工[44fd6c]双倍产出[-]等你来拿");
        tipPanel.OnClickedOK = OnClickedEnterGoldenMine;
    }

    /// <summary>
    /// True from preTime seconds before a slot of scene type 12 opens until it closes. Open and
    /// close times are HHMM integers turned into seconds of the day: openTime 2030 gives 20*3600 +
    /// 30*60 = 73800, so with preTime 600 the window starts at 73200. A missing template gives
    /// false.
    /// </summary>
    public bool isGoldMinerWillOpen()
    {
        ActiveSceneTemplate template = GetSceneOpenTimeTemplate(12);
        if (template != null)
        {
            int hour;
            int min;
            int sec;
            TimeManager.instance.GetTimeFormat(out hour, out min, out sec);

            int currentTime = hour * 3600 + min * 60 + sec;

            int preTime = DailyActivityLogic.getPreTime(85);

            List<TimeConfig> timeList = template.time;

            for (int k = 0, max = timeList.Count; k < max; k++)
            {
                int stime = timeList[k].openTime / 100 * 3600 + timeList[k].openTime % 100 * 60;
                int etime = timeList[k].closeTime / 100 * 3600 + timeList[k].closeTime % 100 * 60;

                // The start is moved back by preTime and included; the close is excluded.
                if ((stime - preTime <= currentTime) && (currentTime < etime))
                {
                    return true;
                }
            }

        }
        return false;
    }

    /// <summary>
    /// Uses the same window as isGoldMinerWillOpen but returns the seconds left before opening.
    /// Inside the lead-in it returns stime - currentTime, so stime 73800 at currentTime 73500
    /// returns 300. Once the slot is open, or outside every window, it returns 0.
    /// </summary>
    public int getPreSurplusTime()
    {
        ActiveSceneTemplate template = GetSceneOpenTimeTemplate(12);
        if (template != null)
        {
            int hour;
            int min;
            int sec;
            TimeManager.instance.GetTimeFormat(out hour, out min, out sec);

            int currentTime = hour * 3600 + min * 60 + sec;

            int preTime = DailyActivityLogic.getPreTime(85);

            List<TimeConfig> timeList = template.time;

            for (int k = 0, max = timeList.Count; k < max; k++)
            {
                int stime = timeList[k].openTime / 100 * 3600 + timeList[k].openTime % 100 * 60;
                int etime = timeList[k].closeTime / 100 * 3600 + timeList[k].closeTime % 100 * 60;

                if ((stime - preTime <= currentTime) && (currentTime < etime))
                {
                    // At exactly stime this test is false, but stime - currentTime is 0, so the
                    // result is the same.
                    if (currentTime > stime)
                    {
                        return 0;
                    }
                    return (stime - currentTime);
                }
            }
        }
        return 0;
    }

    private void OnClickedEnterGoldenMine()
    {
        UIManager.instance.CloseUIPanel(ResConfig.COMMON_TIP_PANEL, true);
        var enterReq = new GoldenMineEnterReq();
        ((INotifier)Facade.Instance).SendNotification(DungeonsCommand.NAME, enterReq, "ENTER_GOLDEN_MINE");
    }
    #endregion

    private void MainLineFirstPass(params object[] args)
    {
        nMainLineFirstPassResp = args[1] as MainLineFirstPassResp;
    }

    /// <summary>
    /// 副本剩余时间
    /// </summary>
    /// <param name="args"></param>
    private void DungeonWaveInfo(params object[] args)
    {
        nDungeonWaveInfoResp = args[1] as DungeonWaveInfoResp;
    }

    /// <summary>
    /// Records the team boss end as a state-time entry so that code reading nStateTimeResp sees the
    /// run as finished. dungeon_id comes from the current map's sceneId and layer is 0. Result 1
    /// becomes state 2 and any other result state 3, and finish_time is the response time. Nothing
    /// is recorded unless the scene plane is open, and the plane is then told the result.
    /// </summary>
    private void TeamBossOver(params object[] args)
    {
        if ((int)args[0] != 0)
        {
            return;
        }
        var value = args[1] as DungeonTeamBossOverResp;
        if (value == null)
        {
            return;
        }
        var mDungeonScenePlane = (DungeonScenePlane)(UIManager.instance.getPanel("UI/Prefab/Dungeons/DungeonScenePlane"));
        if (mDungeonScenePlane == null)
            return;
        nStateTimeResp = new DungeonStateTimeResp();
        nStateTimeResp.dungeon_id = MapSceneManager.instance.getCurMapInfo().sceneId;
        nStateTimeResp.layer = 0;
        nStateTimeResp.state = (byte)(value.result == 1 ? 2 : 3);
        nStateTimeResp.finish_time = value.time;
        mDungeonScenePlane.SetTeamBossReslut(value);
    }

    /// <summary>
    /// Holds end_time, which DungeonTeamBossRewareResp uses when no state-time record exists.
    /// </summary>
    private void TeamStateResp(params object[] args)
    {
        nDungeonTeamStateResp = args[1] as DungeonTeamBossStateResp;
    }
    /// <summary>
    /// Stores the remaining team run counts and lets TeamDungeonLogic refresh its red point.
    /// </summary>
    private void TeamTimece(params object[] args)
    {
        nTeamTimes = args[1] as PlayerTeam2TimesResp;
        TeamDungeonLogic.ShowTeamDungeonRedPoint();
    }
    /// <summary>
    /// 通过组队副本id 拿到副本的剩余挑战次数
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public int getTeamMapTime(int id)
    {
        // Returns 0 before any counts arrive and for ids with no entry, so an unknown dungeon
        // reads as no tries left.
        if (nTeamTimes == null)
        {
            return 0;
        }
        for (int i = 0; i < nTeamTimes.times.Length; i++)
        {
            if (nTeamTimes.times[i].id == id)
            {
                return nTeamTimes.times[i].times;
            }
        }
        return 0;
    }
    /// <summary>
    /// Opens FloorPanel with the "team" argument unless an instance is already open, so repeated
    /// start responses do not reopen it.
    /// </summary>
    private void TeamStartInfo(params object[] args)
    {
        var mFloorPanel = (FloorPanel)(UIManager.instance.getPanel("UI/Prefab/Dungeons/FloorPanel"));
        if (mFloorPanel != null) return;
        UIManager.instance.ShowUIPanel("UI/Prefab/Dungeons/FloorPanel", true, "team");
    }
    private void MyTeamInfo(params object[] args)
    {
        nMyTeamInfo = args[1] as PlayerTeam2InfoResp;
    }
    /// <summary>
    /// way selects the update: 1 clears the map before adding the listed members, 4 removes each
    /// listed id, and any other value adds or overwrites the listed members by id.
    /// </summary>
    private void MyTeamMembersInfo(params object[] args)
    {
        var members = args[1] as PlayerTeam2MembersResp;
        if (members.way == 1)
        {
            nPlayerTeamMemberInfoList.Clear();
        }
        for (int i = 0; i < members.members.Length; i++)
        {
            if (members.way != 4)
            {
                // Upserting by id means a repeated member replaces its earlier record instead of
                // duplicating it.
                nPlayerTeamMemberInfoList[members.members[i].id] = members.members[i];
                List<KeyValuePair<long, PlayerTeam2MemberInfo>> list =
     new List<KeyValuePair<long, PlayerTeam2MemberInfo>>(nPlayerTeamMemberInfoList);

                list.Sort(delegate(KeyValuePair<long, PlayerTeam2MemberInfo> P1,
                                     KeyValuePair<long, PlayerTeam2MemberInfo> P2)
                {
                    if (P1.Value.position < P2.Value.position)
                        return -1;
                    else if (P1.Value.position > P2.Value.position)
                        return 1;
                    else
                    {
                        if (P1.Value.time < P2.Value.time)
                            return -1;
                        if (P1.Value.time > P2.Value.time)
                            return 1;
                    }

                    return 0;
                }
                          );
            }
            else
            {
                nPlayerTeamMemberInfoList.Remove(members.members[i].id);
            }
        }
    }
    /// <summary>
    /// State 2 prompts players who own function 63 and are at or above its open level; OK sends
    /// CAMPWAR_JOIN_REQ. Red points and the scene plane are refreshed only when function 63 is
    /// owned, and the plane switches to the world boss layout only for state 2.
    /// </summary>
    private void WorldBossOpenState(params object[] args)
    {
        if ((int)args[0] != 0)
        {
            return;
        }
        nWBOSR = args[1] as WorldBossOpenStateResp;
        if (nWBOSR != null && nWBOSR.state == 2)
        {
            int openLv = PlayerManager.instance.GetFmOpenLv(63);
            if (PlayerManager.me.lv >= openLv && PlayerManager.instance.CheckOwnFunction(63))
            {
                var panel = UIManager.instance.ShowUIPanel(ResConfig.COMMON_TIP_PANEL, true, string.Empty, 0, null, 100, true);
                if (panel != null)
                {
                    var tipPanel = panel.GetComponent<TipPanel>();
                    tipPanel.SetTips(ColorConst.colorStringA + "诸神黄昏已开启，是否参与？");
                    tipPanel.OnClickedOK = (() =>
                    {
                        ((INotifier)Facade.Instance).SendNotification(CampWarCommand.NAME, null, "CAMPWAR_JOIN_REQ");
                    });
                }
            }
        }
        EventManager.instance.DispatchEvent(EventManager.instance, "SET_MAIN_PANEL_ACTIVITY_FUNCTION_UNIT");
        if (!PlayerManager.instance.CheckOwnFunction(63))
        {
            return;
        }
        UpdateShineFor_RiChang();
        if (nWBOSR.state != 2)
        {
            return;
        }
        UnityEngine.Object scenePanel = UIManager.instance.getPanel("UI/Prefab/Dungeons/DungeonScenePlane");
        if (scenePanel != null)
            ((DungeonScenePlane)scenePanel).UpdatePlaneToActivity(DungeonScenePlane.SceneType.WordBoss.ToString());
    }


    private void WorldBossRankState(params object[] args)
    {
        if ((int)args[0] != 0)
        {
            return;
        }
        nWBRR = args[1] as WorldBossRankResp;
        var mDungeonScenePlane = (DungeonScenePlane)(UIManager.instance.getPanel("UI/Prefab/Dungeons/DungeonScenePlane"));
        if (mDungeonScenePlane != null)
            mDungeonScenePlane.SetWorldBoss();
    }

    /// <summary>
    /// After storing the counts, it dispatches BOSS_INFO_UPDATE and, when the exciting activity
    /// panel is open, refreshes that panel's BossSearchView part.
    /// </summary>
    private void ReceiveOutdoorMapBoss(params object[] args)
    {
        if ((int)args[0] != 0)
        {
            return;
        }
        nOmbc = args[1] as OutdoorMapBossCountResp;
        EventManager.instance.DispatchEvent(DungeonsManager.instance, "BOSS_INFO_UPDATE");

        var exPanel = UIManager.instance.getPanel("UI/Prefab/ExcitingAct/ExcitingActPanel");
        if (exPanel == null)
            return;

        exPanel.UpdatePart<BossSearchView>();
    }

    /// <summary>
    /// 该地图的boss是否被杀死
    /// </summary>
    /// <returns></returns>
    public bool isKillBoss(int scenId, int bossId, out int killTime)
    {
        // killTime is set to 0 first, so every return path leaves it defined.
        killTime = 0;
        if (nOmbc == null)
        {
            return false;
        }
        SceneLineBossTypeNum boss = null;
        for (int i = 0; i < nOmbc.boss.Length; i++)
        {
            if (nOmbc.boss[i].scene_id == scenId)
            {
                boss = nOmbc.boss[i];
                break;
            }
        }
        if (boss == null)
        {
            return false;
        }
        for (int j = 0; j < boss.boss.Length; j++)
        {
            // A boss type whose remaining num is 0 counts as killed. Its relive time comes from
            // the matching boss_relive entry and stays 0 if there is none, yet the method still
            // returns true. A scene or boss type absent from the data returns false.
            if (boss.boss[j].type == bossId && boss.boss[j].num == 0)
            {
                //死了
                for (int p = 0; p < boss.boss_relive.Length; p++)
                {
                    if (boss.boss_relive[p].boss == boss.boss[j].type)
                    {
                        killTime = boss.boss_relive[p].relive;
                        break;
                    }
                }
                return true;
            }
        }
        return false;
    }

    private void ReceiveOutdoorLineInfo(params object[] args)
    {
        mOLIR = args[1] as OutdoorLineInfoResp;
    }

    /// <summary>
    /// First line info for the chapter, or null if none. mOLIR must already be set by an
    /// OUTDOOR_LINE_INFO_RESP.
    /// </summary>
    public OutdoorLineInfo getOutdoorLine(int chpet)
    {
        for (int i = 0; i < mOLIR.line_infos.Length; i++)
        {
            if (mOLIR.line_infos[i].chapter == chpet)
            {
                return mOLIR.line_infos[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Stores the camp boss state and refreshes the daily red points and activity buttons for every
    /// state. Only state 2 goes further: it switches an open scene plane to the siege layout and,
    /// if function 52 is owned, asks the player whether to join, with OK sending
    /// MONSTATR_ATTACK_SCENCE_REQ.
    /// </summary>
    private void ReceiveBossStateEx(params object[] args)
    {
        nCBSR = args[1] as CampBossStateResp;
        UpdateShineFor_RiChang();
        EventManager.instance.DispatchEvent(EventManager.instance, "SET_MAIN_PANEL_ACTIVITY_FUNCTION_UNIT");
        if (nCBSR.state != 2)
        {
            return;
        }
        UnityEngine.Object panel = UIManager.instance.getPanel("UI/Prefab/Dungeons/DungeonScenePlane");
        if (panel != null)
            ((DungeonScenePlane)panel).UpdatePlaneToActivity(DungeonScenePlane.SceneType.MonsterAttackCity.ToString());

        if (PlayerManager.instance.CheckOwnFunction(52))
        {
            var panel1 = UIManager.instance.ShowUIPanel(ResConfig.COMMON_TIP_PANEL, true, string.Empty, 0, null, 100, true);
            if (panel1 == null)
            {
                return;
            }
            var tipPanel = panel1.GetComponent<TipPanel>();
            tipPanel.SetTips(ColorConst.colorStringA + "怪物攻城已开启，是否参与？");
            tipPanel.OnClickedOK = (() =>
            {
                ((INotifier)Facade.Instance).SendNotification(CampWarCommand.NAME, null, "MONSTATR_ATTACK_SCENCE_REQ");
            });
        }
    }

    /// <summary>
    /// 更新日常界面闪烁红点设置
    /// </summary>
    public void UpdateShineFor_RiChang()
    {
        // Each check runs once. GWGC, SJBS (world boss open or a claimable reward), BSZJ, CHIJI
        // and OFFER_TASK points are set here. The escort, PK and cross-server results only feed
        // MB_RICHANG, which becomes 1 when any of the nine checks is true.
        bool isGWGC = checkGuaiWuGongCheng_RedPoint();
        bool isSJBS = checkShiJie_Boss_RedPoint();
        bool isSJBS_RE = checkShiJie_Boss_REWARD_RedPoint();
        bool isBSZJ = checkBoss_ZhiJia_RedPoint();
        bool isHHSY = ManagerTemplate<RewardManager>.instance.UpdateShineFor_Eat() && !is_HHSY_Click;
        bool isYunBiao = ManagerTemplate<EscortManager>.instance.RefreshCommonRedPoint();
        bool PK = PKSceneLogic.SendPKRedPoint();
        bool isKua = CrossServiceBattleManager.instance.UpdateCrossBattleRedPoint();
        bool isTuJian = TaskManager.instance.UpdateOfferTaskRedPoint();
        RedPointManager.instance.updateRedPoint("GWGC_RICHANG", isGWGC);
        RedPointManager.instance.updateRedPoint("SJBS_RICHANG", isSJBS || isSJBS_RE);
        RedPointManager.instance.updateRedPoint("BSZJ_RICHANG", isBSZJ);
        RedPointManager.instance.updateRedPoint("CHIJI_RICHANG", isHHSY);

        RedPointManager.instance.updateRedPoint("OFFER_TASK_RED_POINT", isTuJian);
        if (isGWGC || isSJBS || isBSZJ || isHHSY || isSJBS_RE || PK || isKua || isTuJian || isYunBiao)
        {
            RedPointManager.instance.updateRedPoint("MB_RICHANG", 1);
        }
        else
        {
            RedPointManager.instance.updateRedPoint("MB_RICHANG", 0);
        }
    }

    private bool CheckEscort()
    {
        if (ManagerTemplate<EscortManager>.instance.OpendDailyEscort_common == null)
        {
            return false;
        }
        if (!PlayerManager.instance.CheckOwnFunction(99))
        {
            return false;
        }
        if (!ManagerTemplate<EscortManager>.instance.IsDailyEscortCommonTimesEnough)
        {
            return false;
        }
        return ManagerTemplate<EscortManager>.instance.IsGoodEnough(true);
    }

    /// <summary>
    /// True only when all of these hold: function 52 is owned, the camp boss state is known and not
    /// 0, the player meets the function's open level, and ExctingPanel.GetActivityOpenTime sets the
    /// flag for daily activity 2. The flag starts false, so the point stays off unless that call
    /// marks the activity open.
    /// </summary>
    private bool checkGuaiWuGongCheng_RedPoint()
    {
        bool isOpenFun = PlayerManager.instance.CheckOwnFunction(52);
        bool isOpenActive = nCBSR != null && nCBSR.state != 0;
        int moduleFunctionOpenLv = PlayerManager.instance.GetFmOpenLv(52);
        bool isOpenLv = PlayerManager.me.lv >= moduleFunctionOpenLv;
        CfgDailyActivity cfgdailyActivity263 = ManagerTemplate<EscortManager>.instance.getDailyActivityCfgById(2);
        var isInExctingPanelLimitTime263 = false; ExctingPanel.GetActivityOpenTime(cfgdailyActivity263, ref isInExctingPanelLimitTime263);
        if (!isOpenFun || !isOpenActive || !isOpenLv || !isInExctingPanelLimitTime263)
            return false;
        return true;
    }

    /// <summary>
    /// Same pattern for the world boss, using function 63 and daily activity 3. Openness comes from
    /// WorldBossLogic rather than nWBOSR, and the level test decides last.
    /// </summary>
    private bool checkShiJie_Boss_RedPoint()
    {
        bool isOpenActive = WorldBossLogic.IsOpenWorldBoss();
        int moduleFunctionOpenLv = PlayerManager.instance.GetFmOpenLv(63);
        bool isOpenLv = PlayerManager.me.lv >= moduleFunctionOpenLv;
        bool isOpenFun = PlayerManager.instance.CheckOwnFunction(63);
        CfgDailyActivity cfgdailyActivity263 = ManagerTemplate<EscortManager>.instance.getDailyActivityCfgById(3);
        var isInExctingPanelLimitTime263 = false; ExctingPanel.GetActivityOpenTime(cfgdailyActivity263, ref isInExctingPanelLimitTime263);
        if (!isOpenActive || !isOpenFun || !isInExctingPanelLimitTime263)
            return false;
        return isOpenLv;
    }

    /// <summary>
    /// Boss home state 1 or 2 lights the point until is_BSZJ_Click is set; with no state response
    /// yet, the point is off.
    /// </summary>
    private bool checkBoss_ZhiJia_RedPoint()
    {
        bool isBSZJ = false;
        if (bmsr_ss != null)
        {
            isBSZJ = (bmsr_ss.state == 1 || bmsr_ss.state == 2) && !is_BSZJ_Click;
        }
        return isBSZJ;
    }

    /// <summary>
    /// True when function 63 is owned and at least one reward row has status 1.
    /// </summary>
    private bool checkShiJie_Boss_REWARD_RedPoint()
    {
        if (worldBossRewardResp == null)
        {
            return false;
        }
        if (!PlayerManager.instance.CheckOwnFunction(63))
        {
            return false;
        }
        for (int i = 0; i < worldBossRewardResp.rewards.Length; i++)
        {
            if (worldBossRewardResp.rewards[i].status == 1)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Pushes the raw state to the boss home function node and refreshes the daily points. For
    /// state 1 or 2, it opens CampWarPanel with the bosshome argument if some chapter satisfies its
    /// boss conditions. GetMaxChpaterFunEx gets 999 as its fallback, so a result of 999 means no
    /// chapter qualified.
    /// </summary>
    private void ReceiveBossMapState(params object[] args)
    {
        var Bmr = args[1] as BossMapStateResp;
        bmsr_ss = Bmr;
        RedPointEventData data = new RedPointEventData(RedPointEventData.FuncType.FET_BOSSHOME, Bmr.state);
        RedPointManager.instance.updateFuncUnitNode((int)data._FunctionType, data.nData, true);
        UpdateShineFor_RiChang();
        if (bmsr_ss == null)
        {
            return;
        }
        if (bmsr_ss.state == 1 || bmsr_ss.state == 2)
        {
            var value = GetMaxChpaterFunEx(3, 999);
            if (value != 999)
            {
                UIManager.instance.ShowUIPanel("UI/Prefab/CampWar/CampWarPanel", true, "bosshome", 0, null, 100, true);
            }
        }
    }

    private void ReceiveBossExCount(params object[] args)
    {
        nMapBossExCount = args[1] as MapBossCountResp;
    }

    private void ReceiveFirstPassAward(params object[] args)
    {
        nFirstPassAward = args[1] as DungeonFirstPassAwardResp;
    }

    public bool getIsFirstPassAward(int dungeonId, int floor)
    {
        // False before any first-pass response and for unknown (dungeon, layer) pairs; true only
        // when the matching entry's is_award is 1.
        if (nFirstPassAward == null)
        {
            return false;
        }
        for (int i = 0; i < nFirstPassAward.dungeons.Length; i++)
        {
            FirstPassAwardState pass = nFirstPassAward.dungeons[i];
            if (pass.dungeon == dungeonId && pass.layer == floor)
            {
                return pass.is_award == 1;
            }
        }
        return false;
    }

    private void ReceivePracticeFightOver(params object[] args)
    {
        var respInfo = args[1] as PracticeFightLocResp;
        if (respInfo.id == 0)
        {
            return;
        }
        var mAllInfo = new PlayerAllInfo();
        mAllInfo.id = respInfo.player_id;
        mAllInfo.career = (byte)respInfo.career;
        mAllInfo.sex = (byte)respInfo.sex;
        mAllInfo.power = respInfo.power;
        mAllInfo.hp_lim = respInfo.hp;
        mAllInfo.guild_id = respInfo.guild_id;
        mAllInfo.vip = (byte)respInfo.vip;
        mAllInfo.nick_name = respInfo.name;
        mAllInfo.guild_name = respInfo.name;
        mAllInfo.outlook_property = respInfo.outlook;
    }

    /// <summary>
    /// Collects the player ids of the practice list and immediately requests their details through
    /// DungeonsCommand. The details arrive in ReceiveMyPracticePlayerDetailoResp, which raises
    /// IsUpdatePlayerDetail.
    /// </summary>
    private void ReceivePracticeInfoResp(params object[] args)
    {
        nPracticeInfo = args[1] as GetPracticeInfoResp;
        var lists = new List<long>();
        for (int i = 0; i < nPracticeInfo.players.Length; i++)
        {
            lists.Add(nPracticeInfo.players[i].player_id);
        }
        var detailReq = new GetPracticePlayerDetailReq();
        detailReq.player_ids = lists.ToArray();
        ((INotifier)Facade.Instance).SendNotification(DungeonsCommand.NAME, detailReq, "DUNGEONS_DETAIL");
        JZLog.Log("收到了玩家id信息");
    }

    private void ReceiveMyPracticePlayerDetailoResp(params object[] args)
    {
        nPracticePlayerDetailResp = args[1] as GetPracticePlayerDetailResp;
        IsUpdatePlayerDetail = true;
        JZLog.Log("收到了玩家详细信息");
    }

    /// <summary>
    /// The experience function node gets 1 while the response id is 0 and 0 otherwise;
    /// IsUpdateMyPracticeInfo is then raised.
    /// </summary>
    private void ReceiveMyPracticeInfoResp(params object[] args)
    {
        nMyPracticeInfoResp = args[1] as GetMyPracticeInfoResp;
        //更新红点事件
        int nHongDian = 1;
        if (nMyPracticeInfoResp.id != 0)
        {
            nHongDian = 0;
        }
        RedPointEventData data = new RedPointEventData(RedPointEventData.FuncType.FET_EXP, nHongDian);
        RedPointManager.instance.updateFuncUnitNode((int)data._FunctionType, data.nData, true);
        IsUpdateMyPracticeInfo = true;
    }

    /// <summary>
    /// Any state other than 1 marks the dungeon over. That enables PlayOuitDungeonBT and starts
    /// GetFinshiTime's count toward switching away from its cached time.
    /// </summary>
    private void ReceiveStatTimeResp(params object[] args)
    {
        nStateTimeResp = args[1] as DungeonStateTimeResp;
        IsDungeonOver = !(nStateTimeResp.state == 1);
    }

    private void ReceiveBuyStaResp(params object[] args)
    {
        nBuyStaResp = args[1] as BuyStaResp;
    }


    /// <summary>
    /// The buff plane opens only while the floor view exists and is showing; otherwise the response
    /// is just stored.
    /// </summary>
    private void ReceiveChonglouBuffResp(params object[] args)
    {
        nDungeonChonglouBuffResp = args[1] as DungeonChonglouBuffResp;
        if (FloorScenceView.nFloorView == null)
        {
            return;
        }
        if (!FloorScenceView.nFloorView.nIsShow)
        {
            return;
        }
        FloorScenceView.nFloorView.ShowGuWuPlane(true);
    }

    /// <summary>
    /// A failure is logged with its code and leaves the previous result in place. On success the
    /// sweep reward panel is shown and filled; the object returned by ShowUIPanel is used directly.
    /// </summary>
    private void ReceiveMainLineOneKey(params object[] args)
    {
        if ((int)args[0] != 0)
        {
            JZLog.LogError("DungeonMainLineOneKeyResp Erro：" + args[0]);
            return;
        }
        nMainLineOneKeyResp = args[1] as DungeonMainLineOneKeyResp;
        GameObject tempPanel = UIManager.instance.ShowUIPanel("UI/Prefab/Dungeons/SaoDangRewardPanel");
        var rewardPanel = tempPanel.GetComponent<SaoDangRewardPanel>();
        if (rewardPanel == null)
        {
            return;
        }
        rewardPanel.gameObject.SetActive(true);
        rewardPanel.SetInfo(nMainLineOneKeyResp);
    }

    private void ReceiveBossCiShu(params object[] args)
    {
        bossTimeResp = args[1] as DungeonBossTimesResp;
        ForbiddenAreaLogic.ShowHongDianBoss();
        EventManager.Dispatch(instance, "UPDATE_FORBIDDEN_TIMES");
    }

    /// <summary>
    /// Null before any boss times arrive and when the dungeon has no entry.
    /// </summary>
    public IdTimes GetBossIdTimes(int dungeonId)
    {
        if (bossTimeResp == null)
        {
            return null;
        }
        return Array.Find(bossTimeResp.times, e => e.dungeon_id == dungeonId);
    }

    /// <summary>
    /// Counts from the first entry with fewer than 3 uses, adding 3 minus its times and then
    /// stopping, so times [3, 1, 0] give 2. With no entries at all, level 40 or more gives 1;
    /// entries all at 3 give 0. bossTimeResp must be loaded.
    /// </summary>
    private int bossDungeonChallengeTimes()
    {
        int countchallenge = 0;
        for (int i = 0; i < bossTimeResp.times.Length; i++)
        {
            if ((3 - bossTimeResp.times[i].times) > 0)
            {
                countchallenge += 3 - bossTimeResp.times[i].times;
                break;
            }
        }
        if (bossTimeResp.times.Length == 0 && PlayerManager.me.lv >= 40)
        {
            countchallenge = 1;
        }
        return countchallenge;
    }

    /// <summary>
    /// Remaining Chonglou tries are 2 minus resets used plus VIP resets, with one more while
    /// current_times is not 2. reset_times 1, vip_reset_times 1 and current_times 0 give 2 + 1 = 3,
    /// which goes straight to the Chonglou function node.
    /// </summary>
    private void ReceiveFloorState(params object[] args)
    {
        chongLouStateResp = args[1] as DungeonChonglouStateResp;

        var countchallengeTimes = (2 - chongLouStateResp.reset_times) + chongLouStateResp.vip_reset_times;
        if (chongLouStateResp.current_times != 2)
        {
            countchallengeTimes++;//当前没达到上限
        }
        RedPointEventData datachongLou = new RedPointEventData(RedPointEventData.FuncType.FET_DUNGEONFLOOR, countchallengeTimes);
        RedPointManager.instance.updateFuncUnitNode((int)datachongLou._FunctionType, datachongLou.nData, true);
    }

    #region 条件数据

    /// <summary>
    /// Value of the first condition of the given type, or 0 when none has it; the template overload
    /// just passes dt.conds.
    /// </summary>
    public int getCondTypeValue(List<Cond> lc, int id)
    {
        for (int i = 0; i < lc.Count; i++)
        {
            if (lc[i].type == id)
            {
                return lc[i].value;
            }
        }
        return 0;
    }

    public int getCondTypeValue(DungeonTemplate dt, int id)
    {
        return getCondTypeValue(dt.conds, id);
    }
    #endregion
    /// <summary>
    /// op 1 starts a new tally; other ops add to the existing one. Goods are merged by id: a known
    /// id adds num and takes the incoming is_bind, so 3 then 2 of the same id give 5. A new id is
    /// added as the incoming object itself, which later merges then modify. The response is passed
    /// on with DUNGEON_REWARD_STATISTICS_UPDATE.
    /// </summary>
    private void OnDungeonRewardStatisticsResp(params object[] args)
    {
        if ((int)args[0] != 0)
        {
            return;
        }
        var drs = args[1] as DungeonRewardStatisticsResp;
        if (drs.op == 1)
        {
            nListDungeonReward.Clear();
        }
        ArrayUtils.ForEach(ref drs.goods, good =>
        {
            var temp = ListUtils.Find(ref nListDungeonReward, e => e.id == good.id);
            if (temp != null)
            {
                temp.is_bind = good.is_bind;
                temp.num += good.num;
            }
            else
            {
                nListDungeonReward.Add(good);
            }
        });

        EventManager.instance.DispatchEvent(DungeonsManager.instance, "DUNGEON_REWARD_STATISTICS_UPDATE", drs);
    }

    /// <summary>
    /// Chooses the left-panel mode for scene types 4 and 11, in priority order. Camp boss comes
    /// first, when its state is above 0 and function 52 is owned. World boss is next, when function
    /// 63 is owned and its state is not 0. Siege war follows, when CampWarManager reports it
    /// started; otherwise the result is MoltenIronFortActivityNotOpen. A function that is not owned
    /// is only logged, and the next check runs.
    /// </summary>
    public DungeonScenePlane.SceneType MoltenIronFortActivity()
    {
        if (nCBSR != null)
        {
            if (nCBSR.state > 0)
            {
                if (!PlayerManager.instance.CheckOwnFunction(52))
                {
                    JZLog.LogError("ConfigGroup.FM_MODULE_MON_ATTACK_CITY [怪物攻城] 还没有开放");
                }
                else
                {
                    return DungeonScenePlane.SceneType.MonsterAttackCity;
                }
            }
            else
            {
                JZLog.Log("[怪物攻城] 还没有开放 不显示左侧面板");
            }
        }
        if (nWBOSR != null)
        {
            if (!PlayerManager.instance.CheckOwnFunction(63))
            {
                JZLog.LogError("ConfigGroup.FM_MODULE_WORLD_BOSS [世界BOSS] 还没有开放");
            }
            else
            {
                if (nWBOSR.state != 0)
                {
                    return DungeonScenePlane.SceneType.WordBoss;
                }
                else
                {
                    JZLog.Log("[世界BOSS] 还没有开放 不显示左侧面板");
                }
            }
        }
        if (ManagerTemplate<CampWarManager>.instance.stageResp != null && ManagerTemplate<CampWarManager>.instance.IsStartWar)
        {
            return DungeonScenePlane.SceneType.GongCheng;
        }
        return DungeonScenePlane.SceneType.MoltenIronFortActivityNotOpen;
    }

    /// <summary>
    /// 是否是第一次显示主界面
    /// </summary>
    private bool isShow30 = true;

    /// <summary>
    /// 地图载入完成 显示副本信息
    /// </summary>
    /// <param name="args"></param>
    private void LoadScene(params object[] args)
    {
        //看组队副本是否开启
        var req = new TeamworkActReq();
        // On every SCENE_PREPARED, the team activity and world boss reward requests are sent
        // before the panel mode is chosen.
        ProtocolManager.instance.SendMessage(CommandCode.TEAMWORK_ACT_REQ, req);
        ProtocolManager.instance.SendMessage(CommandCode.WORLD_BOSS_DAMA_REWARD_REQ, null);
        if (DefenseVirus.In != null) DefenseVirus.In.PlayGo();
        // isShow30 makes the mount skill request, the daily activity panel and the red envelope
        // check run once per manager lifetime; OnDispose sets it back to true.
        if (isShow30)
        {
            isShow30 = false;
            ((INotifier)Facade.Instance).SendNotification(NewRideCommand.NAME, null, "MOUNT_SKILL_SENT");
            if (PlayerManager.instance.isOpenUI(65))
            {
                UIManager.instance.ShowUIPanel("UI/Prefab/DailyActivity/DailyActivityPanel", true, "0");
            }
            EnterGameRedPaperMoney();
        }
        ForbiddenAreaLogic.ShowHongDianBoss();
        ManagerTemplate<DungeonsManager>.instance.EncouterPageInfoReq(1);
        var panel = UIManager.instance.getPanel("UI/Prefab/Dungeons/DungeonScenePlane");
        if (null != panel)
            panel.gameObject.SetActive(true);
        // Each scene type maps to a DungeonScenePlane mode, and several also reset
        // TaskManager.ActiveTaskID to 0. Types not listed keep None.
        DungeonScenePlane.SceneType _dungeonType = DungeonScenePlane.SceneType.None;
        var sceneTypeTemp = MapSceneManager.instance.getCurMapInfo().sceneType;
        switch (sceneTypeTemp)
        {
            case 4:
            case 11:
                _dungeonType = MoltenIronFortActivity();
                break;
            case ConfigGroup.SCENE_TYPE_GUILD_DUNGEON://家族boss
                _dungeonType = DungeonScenePlane.SceneType.GuildBoss;
                break;
            case ConfigGroup.SCENE_TYPE_MINE: //神秘矿工
                _dungeonType = DungeonScenePlane.SceneType.GoldMan;
                TaskManager.instance.ActiveTaskID = 0;
                break;
            case 13: //pk之王
                _dungeonType = DungeonScenePlane.SceneType.KingPK;
                TaskManager.instance.ActiveTaskID = 0;
                break;
            case ConfigGroup.SCENE_TYPE_BOSS_HOME://Boss之家
                _dungeonType = DungeonScenePlane.SceneType.BossHome;
                break;
            case ConfigGroup.SCENE_TYPE_DUNGEON_BOSS:
                _dungeonType = DungeonScenePlane.SceneType.DungeonBoss;
                TaskManager.instance.ActiveTaskID = 0;
                break;
            case ConfigGroup.SCENE_TYPE_DUNGEON_MAINLINE:
                _dungeonType = DungeonScenePlane.SceneType.Dungeon;
                TaskManager.instance.ActiveTaskID = 0;
                break;
            case ConfigGroup.SCENE_TYPE_DUNGEON_CHONGLOU://副本重楼
                _dungeonType = DungeonScenePlane.SceneType.ChongLou;
                break;
            case 1004://副本矿场
                _dungeonType = DungeonScenePlane.SceneType.Nuggest;
                TaskManager.instance.ActiveTaskID = 0;
                break;
            case ConfigGroup.SCENE_TYPE_ADVENTURE://副本奇遇
                _dungeonType = DungeonScenePlane.SceneType.QiYuDungeon;
                break;
            case ConfigGroup.SCENE_TYPE_ARENA:
                _dungeonType = DungeonScenePlane.SceneType.Arena;
                TaskManager.instance.ActiveTaskID = 0;
                break;
            case ConfigGroup.SCENE_TYPE_UNDERGROUND_PALACE:
                _dungeonType = DungeonScenePlane.SceneType.UndergroundPalace;
                break;
            case 1005:
                _dungeonType = DungeonScenePlane.SceneType.VIPDungeon;
                break;
            case ConfigGroup.SCENE_TYPE_DUNGEON_SINGLE:
                _dungeonType = DungeonScenePlane.SceneType.PersonalDungeon;
                break;
            case ConfigGroup.SCENE_TYPE_TEAM_BOSS:
                _dungeonType = DungeonScenePlane.SceneType.TeamBoss;
                TaskManager.instance.ActiveTaskID = 0;
                break;
            default:
                break;
        }
        // A mode equal to 0 closes the scene plane; any other mode opens it with the mode's name
        // as the argument.
        if (_dungeonType == 0)
        {
            UIManager.instance.CloseUIPanel("UI/Prefab/Dungeons/DungeonScenePlane", true);
        }
        else
        {
            UIManager.instance.ShowUIPanel("UI/Prefab/Dungeons/DungeonScenePlane", false, _dungeonType.ToString());
        }
        // Queued encounters and the PK ranking panel are handled after the plane. The ranking
        // panel reopens only in KingPK and is reset in every other scene.
        ReLoadEncounter();
        PKRankingPanelCheck(_dungeonType);
    }
    private void PKRankingPanelCheck(DungeonScenePlane.SceneType sceneType)
    {
        if (sceneType == DungeonScenePlane.SceneType.KingPK)
        {
            PkRankingPanel.ReOpenRankingPanel();
        }
        else
        {
            PkRankingPanel.ReSet();
        }
    }
    /// <summary>
    /// Opens the money panel only when the cross-server manager holds at least one red envelope
    /// from another player and the newbie guide is not showing.
    /// </summary>
    private void EnterGameRedPaperMoney()
    {
        var infoResp = ManagerTemplate<CrossServiceBattleManager>.instance.nMoneyRespList;
        List<RedEnvelopeInfo> templist = new List<RedEnvelopeInfo>();
        if (infoResp == null)
        {
            return;
        }
        if (infoResp.info.Length <= 0)
        {
            return;
        }
        templist.Clear();
        for (int i = 0; i < infoResp.info.Length; i++)
        {
            if (infoResp.info[i].player_id != PlayerManager.me.id)
            {
                templist.Add(infoResp.info[i]);
            }
        }
        if (templist.Count <= 0)
        {
            return;
        }
        //判断新手引导 在引导过程中不弹出红包
        if (NewbieGuideManager.instance.nIsShow)
        {
            return;
        }
        UIManager.instance.ShowUIPanel("UI/Prefab/MainPanel/MoneyPanel");
    }

    /// <summary>
    /// 获取最近开启活动的名字和剩余时间
    /// </summary>
    /// <param name="_remainOpenTime">剩余时间</param>
    /// <returns></returns>
    public string GetNearDateOpenActivityName(out string _remainOpenTime)
    {
        // Compares, in seconds, the next open times of daily activities 2 and 3 with the siege
        // war's next_time (0 when there is no stage response). The comparisons are strict, so a
        // tie, or neither of the first two being below both others, falls to the siege war branch.
        // The remaining time is the difference from server seconds, formatted.
        var gwgc = GetActivityNextOpenTime(ManagerTemplate<EscortManager>.instance.getDailyActivityCfgById(2));
        var sjbs = GetActivityNextOpenTime(ManagerTemplate<EscortManager>.instance.getDailyActivityCfgById(3));
        long gcz = 0;
        if (ManagerTemplate<CampWarManager>.instance.stageResp != null)
        {
            gcz = ManagerTemplate<CampWarManager>.instance.stageResp.next_time;
        }
        long curTime = TimeManager.instance.CurServerTimeSec();
        if (gwgc < sjbs && gwgc < gcz)
        {
            _remainOpenTime = TimeManager.TimeFormat_Full(gwgc - curTime);
            return "怪物攻城";
        }
        else if (sjbs < gwgc && sjbs < gcz)
        {
            _remainOpenTime = TimeManager.TimeFormat_Full(sjbs - curTime);
            return "世界Boss";
        }
        else
        {
            _remainOpenTime = TimeManager.TimeFormat_Full(gcz - curTime);
            return "攻城战";
        }
    }

    /// <summary>
    /// 获取活动的下次开启时间
    /// </summary>
    /// <param name="cfg"></param>
    /// <returns></returns>
    public long GetActivityNextOpenTime(CfgDailyActivity cfg)
    {
        // Works in minutes of the day, so openTime 1930 is 19*60 + 30 = 1170. The first slot, in
        // list order, that is still later than now is placed on today; if there is none, the first
        // slot is placed on the next day.
        for (int i = 0; i < cfg.time.Count; i++)
        {
            int sTime = cfg.time[i].openTime / 100 * 60 + cfg.time[i].openTime % 100;
            int hour; int min; int sec;
            TimeManager.instance.GetTimeFormat(out hour, out min, out sec);
            int curTime = hour * 60 + min;
            if (curTime < sTime)
            {
                // The day index adds 8 hours to server seconds before dividing by 86400, and the 8
                // hours are taken off again at the end, so days begin 8 hours before each multiple
                // of 86400. Example: slot 1170 on day d returns d*86400 + 70200 - 28800.
                int day = Mathf.FloorToInt((TimeManager.instance.CurServerTimeSec() + 8 * 3600) / (float)86400);
                int secday = day * 24 * 3600;
                int secTime = sTime * 60;
                return secday + secTime - 8 * 3600;//换算成秒
            }
        }
        // Needs at least one slot, because cfg.time[0] is read whenever the loop found nothing
        // later today.
        return Mathf.FloorToInt((TimeManager.instance.CurServerTimeSec() + 8 * 3600) / (float)86400) * 24 * 3600 + 24 * 3600 + (cfg.time[0].openTime / 100 * 60 + cfg.time[0].openTime % 100) * 60 - 8 * 3600;
    }

    /// <summary>
    /// Main-line detail for a dungeon id, or null when not listed; needs a DUNGEON_INFO_RESP first.
    /// </summary>
    public DungeonDetailInfo getDoungeonInfo(int id)
    {
        for (int i = 0; i < mainDungeonInfoList.Count; i++)
        {
            if (mainDungeonInfoList[i].dungeon_id == id)
            {
                return mainDungeonInfoList[i];
            }
        }
        return null;
    }

    #region Receive Messages
    /// <summary>
    /// Leaving resets IsDungeonOver, passes the response to TaskManager and closes the scene plane.
    /// </summary>
    private void DungeonLeaveResp(params object[] args)
    {
        var LeaveResp = args[1] as DungeonLeaveResp;
        IsDungeonOver = false;
        TaskManager.instance.nLastDungeonResp = LeaveResp;
        UIManager.instance.CloseUIPanel("UI/Prefab/Dungeons/DungeonScenePlane", true);
    }

    public Vector2 curMonPos = Vector2.zero;

    /// <summary>
    /// Request half of a pair: the reply arrives in DungeonCurMonPosResp, which sets curMonPos and
    /// dispatches CUR_MON_POS_EVENT.
    /// </summary>
    public void sendDungeonCurMonPos()
    {
        ProtocolManager.instance.SendMessage(CommandCode.DUNGEON_WHERE_IS_MON_REQ, null);
    }

    #endregion
    private void DungeonCurMonPosResp(params object[] args)
    {
        var temp = args[1] as DungeonWhereIsMonResp;
        curMonPos = new Vector2(temp.x, temp.y);
        EventManager.instance.DispatchEvent(EventManager.instance, "CUR_MON_POS_EVENT");
    }

    public int lastWanderPosIndex = 1;
    public bool isForward = true;
    /// <summary>
    /// Entering clears IsDungeonOver and switches the main UI style to the current map's viewType.
    /// </summary>
    private void DungeonEnterResp(params object[] args)
    {
        IsDungeonOver = false;
        ((INotifier)Facade.Instance).SendNotification("TOWN_SET_MAIN_UI_STYLE", (TownUI.MainUIStyle)MapSceneManager.instance.getCurMapInfo().viewType);
    }

    #region 副本信息获得
    /// <summary>
    /// dungeonInfoList and mainDungeonInfoList are replaced by new lists, so references taken
    /// earlier keep the old data. BossInfoList is cleared and refilled in place and stays the same
    /// object. Each detail goes into the full list and, by dungeon_type, also into the boss or
    /// main-line list.
    /// </summary>
    private void ReceivedLatestDungeonInfos(params object[] args)
    {
        var temp = (args[1] as DungeonInfoResp);
        DungeonDetailInfo[] dungInfos = temp.dungeon_detail_infos;
        dungeonInfoList = new List<DungeonDetailInfo>();
        mainDungeonInfoList = new List<DungeonDetailInfo>();
        BossInfoList.Clear();
        for (int i = 0; i < dungInfos.Length; i++)
        {
            dungeonInfoList.Add(dungInfos[i]);
            if (dungInfos[i].dungeon_type == ConfigGroup.SCENE_TYPE_DUNGEON_BOSS)
            {
                BossInfoList.Add(dungInfos[i]);
            }
            if (dungInfos[i].dungeon_type == ConfigGroup.SCENE_TYPE_DUNGEON_MAINLINE)
            {
                mainDungeonInfoList.Add(dungInfos[i]);
            }
        }
    }
    #endregion
    /// <summary>
    /// 获取剧情副本信息
    /// </summary>
    public MainLineChapterInfo getChapterInfo(int Chapternum)
    {
        // The chapter's cleared stages (layer = stars), whose ids run on from the chapter's first
        // dungeon id as the chapter map lays them out; a chapter is reached when it is the first,
        // has a cleared stage, or the stage before its first (the last of the chapter before) is cleared.
        int first = GetCurChapterFirstDungeonID(Chapternum);
        // Example: a first id of 11 with ten stages keeps the cleared entries with ids 11 to 20
        // from dungeon_info.
        DungeonLayer[] layers = Array.FindAll(mianChapterInfo.dungeon_info, e => e.dungeon_id >= first && e.dungeon_id < first + getMaxChapterJie(Chapternum));
        // Chapter 1 is always reached. A later chapter needs either one of its own stages cleared
        // or the stage just before its first id cleared.
        bool reached = Chapternum == 1 || layers.Length > 0 || getDungeonLayer(first - 1) != null;
        // Null means not reached, and GetMaxChapter stops counting at the first null.
        // mianChapterInfo must be set, and a chapter with no award row or dungeon group throws.
        return reached ? new MainLineChapterInfo { chapter = (byte)Chapternum, dungeon_layers = layers } : null;
    }

    /// <summary>
    /// 通过章节号 拿到当前节数
    /// </summary>
    /// <param name="nChapter"></param>
    /// <returns></returns>
    public int getCurChapterJie(int nChapter)
    {
        var mMainLineChapterInfo = ManagerTemplate<DungeonsManager>.instance.getChapterInfo(nChapter);
        var nMainLineDungeonAward = ManagerTemplate<DungeonsManager>.instance.GetChapterAwareListByChapterNum(nChapter);
        // The next stage is one past the cleared count, capped at the chapter's stage count. 4
        // cleared of 10 gives 5, 10 cleared gives 10, and an unreached chapter gives 1.
        var current = (mMainLineChapterInfo != null ? mMainLineChapterInfo.dungeon_layers.Length : 0) + 1;
        if (current > nMainLineDungeonAward.mapLu.Count)
        {
            current = nMainLineDungeonAward.mapLu.Count;
        }
        return current;
    }
    /// <summary>
    /// 通过章节号 拿到最大节数
    /// </summary>
    /// <param name="nChapter"></param>
    /// <returns></returns>
    public int getMaxChapterJie(int nChapter)
    {
        // A chapter's stage count is the length of its mapLu list.
        var nMainLineDungeonAward = ManagerTemplate<DungeonsManager>.instance.GetChapterAwareListByChapterNum(nChapter);
        return nMainLineDungeonAward.mapLu.Count;
    }

    public int getResetCishu()
    {
        return 0;
    }

    /// <summary>
    /// 通过副本id 拿到此副本当日挑战次数
    /// </summary>
    /// <param name="dungeon_id"></param>
    /// <returns></returns>
    public int getDungeonCiShu(int dungeon_id)
    {
        // Today's entries from the first daily_times row for the dungeon, whatever its layer; 0
        // when there is none.
        for (int i = 0; i < mianChapterInfo.daily_times.Length; i++)
        {
            if (dungeon_id == mianChapterInfo.daily_times[i].dungeon_id)
            {
                return mianChapterInfo.daily_times[i].times;
            }
        }
        return 0;
    }

    /// <summary>
    /// Sets the boss home function node to 1 while scene type 7 is inside an open-time slot or has
    /// no slot row, and to 0 otherwise. It then stores the chapter info and dispatches
    /// MAIN_LINE_DUNGEON_INFO_UPDATE with this manager as sender.
    /// </summary>
    private void ReceivedDungeonEnterTimeAndChapterAware(params object[] args)
    {
        int nHongDian2 = 0;
        if (IsOpenBossHome(7))
        {
            nHongDian2 = 1;
        }
        RedPointEventData data2 = new RedPointEventData(RedPointEventData.FuncType.FET_BOSSHOME, nHongDian2);
        RedPointManager.instance.updateFuncUnitNode((int)data2._FunctionType, data2.nData, true);
        mianChapterInfo = args[1] as DungeonMainLineInfoResp;
        EventManager.instance.DispatchEvent(this, "MAIN_LINE_DUNGEON_INFO_UPDATE");
    }

    /// <summary>
    /// Copies the progress list and recomputes the totals, which dispatches Dung_Pro_Update.
    /// </summary>
    private void GetDungeonProgress(params object[] args)
    {
        var temp = (args[1] as DungeonProgressResp);
        monProInfoList = new List<MonProgreeInfo>();
        for (int i = 0; i < temp.mon_progress_list.Length; i++)
        {
            monProInfoList.Add(temp.mon_progress_list[i]);
        }
        FlushDungeonPrgressTip();
    }

    /// <summary>
    /// 副本结束副本信息接受
    /// </summary>
    private void DungeonHasPassed(params object[] args)
    {
        // Marks the run over and records the finished dungeon id in completedDungeonID before
        // dispatching Dung_enteredLVPass. The int overload of the same name reads
        // mainDungeonInfoList instead and answers a different question.
        IsDungeonOver = true;
        nDungeonAccmplishedResp = args[1] as DungeonAccmplishedResp;
        completedDungeonID = nDungeonAccmplishedResp.dungeon_id;
        EventManager.instance.DispatchEvent(EventManager.instance, "Dung_enteredLVPass");
    }

    /// <summary>
    /// xingNum adds up the layer value, the stars, of every cleared stage. passLeve is the lowest
    /// of them, starting from 3, but only when at least 10 stages are cleared; otherwise it is 0.
    /// Ten stages at 3 stars except one at 2 give xingNum 29 and passLeve 2, while nine stages give
    /// passLeve 0. An unreached chapter gives 0 and 0.
    /// </summary>
    public void GetDungeonPassXingNum(int chapet, out int xingNum, out int passLeve)
    {
        var dungeonChapter = getChapterInfo(chapet);
        xingNum = 0;
        passLeve = 0;
        if (dungeonChapter == null)
        {
            return;
        }
        passLeve = 3;
        for (int i = 0; i < dungeonChapter.dungeon_layers.Length; i++)
        {
            int dungeonPass = dungeonChapter.dungeon_layers[i].layer;
            if (passLeve > dungeonPass)
            {
                passLeve = dungeonPass;
            }
            xingNum += dungeonPass;
        }
        if (dungeonChapter.dungeon_layers.Length < 10)
        {
            passLeve = 0;
        }
    }

    /// <summary>
    /// Same star sum as xingNum in GetDungeonPassXingNum; 0 for an unreached chapter.
    /// </summary>
    public int GetDungeonAllPassXing(int chaNum)
    {
        int num = 0;
        var dungeonChapter = getChapterInfo(chaNum);
        if (dungeonChapter == null)
        {
            return 0;
        }
        for (int i = 0; i < dungeonChapter.dungeon_layers.Length; i++)
        {
            num += dungeonChapter.dungeon_layers[i].layer;
        }
        return num;
    }

    private void FlushDungeonPrgressTip()
    {
        allMaxMonNum = 0;
        allCurMonNum = 0;
        for (int i = 0; i < monProInfoList.Count; i++)
        {
            allMaxMonNum += monProInfoList[i].sum;
            allCurMonNum += monProInfoList[i].progress;
        }
        EventManager.instance.DispatchEvent(EventManager.instance, "Dung_Pro_Update");
    }

    #region 副本信息初始化

    /// <summary>
    /// Groups the dungeon table by dungeonId, keeping table order, so each list holds all layer
    /// rows of one dungeon id. GetDungeonDataByChapter and GetCurChapterFirstDungeonID index this
    /// map.
    /// </summary>
    private void InitChapter()
    {
        _dungeonChapter = new Dictionary<int, List<DungeonTemplate>>();

        foreach (DungeonTemplate tempDB in _dungeonTBL.data)
        {
            int chapter = tempDB.dungeonId;
            List<DungeonTemplate> list = null;
            if (!_dungeonChapter.ContainsKey(tempDB.dungeonId))
            {
                list = new List<DungeonTemplate>();
                _dungeonChapter[chapter] = list;
            }
            else
            {
                list = _dungeonChapter[chapter];
            }
            list.Add(tempDB);
        }
    }

    #endregion


    /// <summary>
    ///  获取需要重置
    /// </summary>
    public bool MainDungeonNeedReset(int dungeonId)
    {
        // True only when every layer of the dungeon has used its full enterCount; one layer with
        // entries left gives false. A dungeon with no layer rows also gives true. Event extra
        // entries are not counted here.
        var dungeonList = ManagerTemplate<DungeonsManager>.instance.GetDungeonList(dungeonId);
        bool flag = true;
        for (int i = 0; i < dungeonList.Count; i++)
        {
            var mainline = ManagerTemplate<DungeonsManager>.instance.GetMainLineLayerInfo(dungeonList[i].dungeonId, dungeonList[i].dungeonLayer);
            int times = 0;//玩家今日该副本挑战次数
            if (mainline != null)
            {
                times = mainline.times;
            }
            int dailyTimes = dungeonList[i].enterCount;//该副本可活动挑战次数
            if (dailyTimes - times > 0)
            {
                flag = false;
                break;
            }
        }
        return flag;
    }

    /// <summary>
    /// 获取主线副本重置次数
    /// </summary>
    /// <param name="dungeonId"></param>
    /// <returns></returns>
    public int GetMainDungeonResetCount(int dungeonId)
    {
        // Reset count of the first matching entry, or 0 when there is none; needs mianChapterInfo.
        var temp = ManagerTemplate<DungeonsManager>.instance.mianChapterInfo;
        int count = 0;
        for (int i = 0; i < temp.reset_times.Length; i++)
        {
            if (temp.reset_times[i].dungeon_id == dungeonId)
            {
                count = temp.reset_times[i].reset_times;
                break;
            }
        }
        return count;
    }

    /// <summary>
    ///     根据副本ID获取副本数据
    /// </summary>
    /// <param name="dungeonID">副本ID</param>
    /// <returns>副本数据</returns>
    public DungeonTemplate GetDungeonData(int dungeonID)
    {
        // First row with the id in table order, which for a dungeon with several layers is
        // whichever layer comes first.
        return _dungeonTBL.data.Find((e) => e.dungeonId == dungeonID);
    }

    public List<DungeonTemplate> GetDungeonList(int dungeonID)
    {
        return _dungeonTBL.data.FindAll(e => e.dungeonId == dungeonID);
    }

    public DungeonTemplate GetDungeonDataByLayer(int dungeonID, int layer = 1)
    {
        return _dungeonTBL.data.Find(e => e.dungeonId == dungeonID && e.dungeonLayer == layer);
    }

    /// <summary>
    /// Only rows of the given layer, 1 by default, so each dungeon of that type appears once when
    /// its layers are unique.
    /// </summary>
    public List<DungeonTemplate> GetDungeonDataByType(int type, int layer = 1)
    {
        return _dungeonTBL.data.FindAll(e => e.type == type && e.dungeonLayer == layer);
    }

    public List<DungeonTemplate> GetDungeonsByType(int type)
    {
        return _dungeonTBL.data.FindAll(e => e.type == type);
    }

    public DungeonTemplate GetDungeonDataBySceneID(int sceneID)
    {
        return _dungeonTBL.data.Find((e) => e.sceneId == sceneID);
    }

    /// <summary>
    /// 通过等级拿到应该通关的数据本
    /// </summary>
    /// <param name="lv"></param>
    /// <param name="type"></param>
    /// <returns></returns>
    public DungeonTemplate GetCurDungeonDataByLv(int lv, int type)
    {
        // Picks the row of the type whose reqLevel is closest to lv without exceeding it. A tie
        // keeps the earlier row, because an equal difference is rejected; lv 45 with reqLevels 30,
        // 40 and 50 selects 40. Returns null when no row qualifies.
        int subValue = Int32.MaxValue;
        DungeonTemplate node = null;
        ListUtils.ForEach(ref _dungeonTBL.data, cfg =>
                                                {
                                                    if (cfg.type != type)
                                                    {
                                                        return;
                                                    }
                                                    if (cfg.reqLevel > lv)
                                                    {
                                                        return;
                                                    }
                                                    if ((lv - cfg.reqLevel) >= subValue)
                                                    {
                                                        return;
                                                    }
                                                    subValue = lv - cfg.reqLevel;
                                                    node = cfg;
                                                });
        return node;
    }
    /// <summary>
    /// 地图快捷跳转 当前最高章节数 sceneID
    /// </summary>
    public int GetMaxChpaterSceneId()
    {
        // Walks down from the highest reached chapter and returns the scene id of the first one
        // whose mapConds pass IsOpenDungeon. An empty list passes, so the top chapter wins in that
        // case; 0 when none passes.
        var maxcha = GetMaxChapter();
        for (int i = 0; i < maxcha; i++)
        {
            int k = maxcha - i;
            var dungAwa = ManagerTemplate<DungeonsManager>.instance.GetChapterAwareListByChapterNum(k);
            var conds = new List<Cond>();
            conds = dungAwa.mapConds;
            int p = 0;
            int b = 0;
            ManagerTemplate<DungeonsManager>.instance.GetDungeonPassXingNum(k, out p, out b);
            if (ManagerTemplate<DungeonsManager>.instance.IsOpenDungeon(conds, p, b))
            {
                return dungAwa.sceneId;
            }
        }
        return 0;
    }

    /// <summary>
    /// Like GetMaxChpaterSceneId, but it returns the chapter number and skips chapters whose chosen
    /// list is empty. It uses expConds for indexId 2, bossConds for 3 and mapConds otherwise.
    /// minChapte is returned when nothing qualifies, so a caller can pass an out-of-range value to
    /// detect that.
    /// </summary>
    public int GetMaxChpaterFunEx(int indexId, int minChapte = 1)
    {
        var maxcha = GetMaxChapter();
        for (int i = 0; i < maxcha; i++)
        {
            int k = maxcha - i;
            var dungAwa = ManagerTemplate<DungeonsManager>.instance.GetChapterAwareListByChapterNum(k);
            var conds = new List<Cond>();
            if (indexId == 2)//经验副本
            {
                conds = dungAwa.expConds;
            }
            else if (indexId == 3)
            {
                conds = dungAwa.bossConds;
            }
            else
            {
                conds = dungAwa.mapConds;
            }
            if (conds.Count == 0)
            {
                continue;
            }
            int p = 0;
            int b = 0;
            ManagerTemplate<DungeonsManager>.instance.GetDungeonPassXingNum(k, out p, out b);
            if (ManagerTemplate<DungeonsManager>.instance.IsOpenDungeon(conds, p, b))
            {
                return k;
            }
        }
        return minChapte;
    }


    /// <summary>
    /// Overload that discards the failure message.
    /// </summary>
    public bool IsOpenDungeon(List<Cond> conds, int numXin = 0, int passLeve = 0)
    {
        string lab = string.Empty; return IsOpenDungeon(conds, out lab, numXin, passLeve);
    }

    /// <summary>
    /// 通过条件判断副本是否开放
    /// </summary>
    public bool IsOpenDungeon(List<Cond> conds, out string lab, int numXin = 0, int passLeve = 0)
    {
        // Checks the conditions in order, stops at the first failure and sets lab to that
        // failure's message. Type 1 is a minimum level, 2 minimum power and 3 minimum VIP; 6 is an
        // HHMM start and 7 an HHMM end, both compared in minutes. Other types are ignored, and an
        // empty list is open.
        lab = string.Empty;
        for (int i = 0; i < conds.Count; i++)
        {
            switch (conds[i].type)
            {
                case 1:
                    if (conds[i].value > PlayerManager.me.lv)
                    {
                        lab = "等级不足，" + conds[i].value + "级可挑战";
                        return false;
                    }
                    break;
                case 2:
                    if (conds[i].value > PlayerManager.me.power)
                    {
                        lab = "战力不够" + conds[i].value;
                        return false;
                    }
                    break;
                case 3:
                    if (conds[i].value > PlayerManager.me.vip)
                    {
                        lab = "VIP不够" + conds[i].value + "级";
                        return false;
                    }
                    break;
                case 6:
                    int hour1;
                    int min1;
                    int sec1;
                    TimeManager.instance.GetTimeFormat(out hour1, out min1, out sec1);
                    // Example: value 1930 is 19*60 + 30 = 1170 minutes, so the check fails at
                    // 19:29 and passes from 19:30.
                    int currentTime1 = hour1 * 60 + min1;
                    int hour2 = conds[i].value / 100;
                    int min2 = conds[i].value % 100;
                    int stime = hour2 * 60 + min2;
                    if (currentTime1 < stime)
                    {
                        lab = "未到开启时间";
                        return false;
                    }
                    break;
                case 7:
                    int hour3;
                    int min3;
                    int sec3;
                    TimeManager.instance.GetTimeFormat(out hour3, out min3, out sec3);
                    // The end minute is still open: with value 2200 the check passes at 22:00 and
                    // fails from 22:01.
                    int currentTime2 = hour3 * 60 + min3;
                    int hour4 = conds[i].value / 100;
                    int min4 = conds[i].value % 100;
                    int etime = hour4 * 60 + min4;
                    if (currentTime2 > etime)
                    {
                        lab = "开启时间已结束";
                        return false;
                    }
                    break;
                default:
                    break;
            }
        }
        return true;
    }

    /// <summary>
    /// Stars recorded for the dungeon within the chapter info, or 0 when it is not listed.
    /// </summary>
    public int getDungeonXingNum(MainLineChapterInfo info, int dungeonId)
    {
        for (int i = 0; i < info.dungeon_layers.Length; i++)
        {
            if (dungeonId == info.dungeon_layers[i].dungeon_id)
            {
                return info.dungeon_layers[i].layer;
            }
        }
        return 0;
    }

    /// <summary>
    /// Null when the dungeon has no cleared entry; getChapterInfo uses this on the stage just
    /// before a chapter's first.
    /// </summary>
    public DungeonLayer getDungeonLayer(int dungeonId)
    {
        return Array.Find(mianChapterInfo.dungeon_info, e => e.dungeon_id == dungeonId);
    }

    public int getDungeonLouNum(int dungeonId)
    {
        int countOdd = 0;
        for (int i = 0; i < _dungeonTBL.data.Count; i++)
        {
            if (_dungeonTBL.data[i].dungeonId == dungeonId)
            {
                countOdd++;
            }
        }
        return 3;
    }

    /// <summary>
    ///     获取副本通关条件描述
    /// </summary>
    /// <param name="dungeonID">副本ID</param>
    /// <returns>副本通关条件</returns>
    public string GetDungeonPassConditionDescribe(int dungeonID)
    {
        // Empty string when the dungeon id has no row.
        string passCondition = string.Empty;

        DungeonTemplate db = GetDungeonData(dungeonID);

        if (db != null)
        {
            passCondition = db.passCondition;
        }

        return passCondition;
    }

    /// <summary>
    ///     获取副本场景ID
    /// </summary>
    /// <returns>副本场景ID</returns>
    public int GetDungeonSceneID(int dungeonID)
    {
        // 0 when the dungeon id has no row.
        int sceneID = 0;

        DungeonTemplate db = GetDungeonData(dungeonID);

        if (db != null)
        {
            sceneID = db.sceneId;
        }

        return sceneID;
    }


    /// <summary>
    ///     通过章节号获取副本列表
    /// </summary>
    /// <param name="chapter">章节号</param>
    /// <returns>副本信息</returns>
    public List<DungeonTemplate> GetDungeonDataByChapter(int chapter)
    {
        // Indexes the map built by InitChapter, which is keyed by dungeonId; a key that is not
        // present throws KeyNotFoundException.
        return _dungeonChapter[chapter];
    }

    /// <summary>
    ///     获取最大副本章节
    /// </summary>
    /// <returns>最大副本章节</returns>
    public int AllMaxChapter()
    {
        return _dungeonMainLineAwardList.Count;
    }

    /// <summary>
    ///     获取最大副本章节
    /// </summary>
    /// <returns>最大副本章节</returns>
    public int GetMaxChapter()
    {
        // The highest chapter reached (getChapterInfo), counting up from the first.
        int max = 0;
        // Each step calls getChapterInfo, which filters dungeon_info again, so the cost grows with
        // the chapter count times the cleared stages. With chapters 1 and 2 reached and chapter 3
        // not, it returns 2.
        while (max < AllMaxChapter() && getChapterInfo(max + 1) != null)
        {
            max++;
        }
        return max;
    }

    /// <summary>
    ///     获取所有章节末尾关卡ID
    /// </summary>
    /// <returns>所有章节末尾关卡ID</returns>
    private List<int> GetAllEndingLVID()
    {
        List<int> lvIDList = new List<int>();

        int max = 0;
        List<int> key = new List<int>(_dungeonChapter.Keys);
        key.Sort();
        for (int i = 0; i < key.Count; i++)
        {
            if (i == key.Count - 1)
            {
                max = i;
            }
        }

        for (int i = 0; i < max; i++)
        {
            lvIDList.Add(_dungeonChapter[i][_dungeonChapter[i].Count - 1].dungeonId);
        }

        return lvIDList;
    }

    /// <summary>
    ///     判断副本是否已通关
    /// </summary>
    /// <param name="dID">副本ID</param>
    /// <returns>TRUE为玩家已通关过该副本</returns>
    public bool DungeonHasPassed(int dID)
    {
        #region NEWCODE
        // Passed means the main-line detail for the id has accomplished equal to 1; an unlisted id
        // is not passed.
        DungeonDetailInfo info = mainDungeonInfoList.Find((e) => e.dungeon_id == dID);
        if (info == null) return false;
        if (info.accomplished == 1) return true;
        return false;
        #endregion
    }

    /// <summary>
    ///     返回当前可挑战的副本ID
    /// </summary>
    /// <returns>当前副本ID</returns>
    public int GetCurrentActiveDungeonID()
    {
        // Takes the first main-line detail of the last DUNGEON_INFO_RESP, so that list must be
        // non-empty.
        int currentActiveID = 0;
        #region NEWCODE
        DungeonDetailInfo dftmp = mainDungeonInfoList[0];
        if (dftmp != null)
        {
            currentActiveID = dftmp.dungeon_id;
        }
        else
        {
            currentActiveID = mainDungeonInfoList[mainDungeonInfoList.Count - 1].dungeon_id;
        }
        #endregion
        return currentActiveID;
    }

    /// <summary>
    /// 获取某一章节开始的副本ID
    /// </summary>
    public int GetCurChapterFirstDungeonID(int chaNum)
    {
        // Because the groups are keyed by dungeonId, the returned id equals chaNum whenever that
        // key exists.
        return GetDungeonDataByChapter(chaNum)[0].dungeonId;
    }

    /// <summary>
    /// 获取第几章第几关的信息
    /// </summary>
    public DungeonTemplate GetDungeonTemplateEx(int did, int floorNum)
    {
        // Same result as GetDungeonFloorPassAware: the row for dungeon did and layer floorNum, or
        // null.
        return GetDungeonFloorPassAware(did, floorNum);
    }

    /// <summary>
    /// 获取某关的奖励信息
    /// </summary>
    public DungeonTemplate GetDungeonFloorPassAware(int did, int floorNum)
    {
        for (int i = 0; i < _dungeonTBL.data.Count; i++)
        {
            if (_dungeonTBL.data[i].dungeonId == did && _dungeonTBL.data[i].dungeonLayer == floorNum)
            {
                return _dungeonTBL.data[i];
            }
        }
        return null;
    }
    #region 副本章节奖励初始化

    private void InitChapterAware()
    {
        // Takes its own list of the award rows in table order, so chapter n sits at index n - 1.
        _dungeonMainLineAwardList = new List<DungeonMainLineAward>(_dungeonMainLineAwardTBL.data);
    }

    #endregion

    /// <summary>
    ///     通过章节号获取副本章节奖励列表
    /// </summary>
    /// <param name="chaNum">章节号</param>
    /// <returns>副本章节奖励数据</returns>
    public DungeonMainLineAward GetChapterAwareListByChapterNum(int chaNum)
    {
        // Chapters count from 1, so chapter 1 reads index 0. A chapter of 0, or one above
        // AllMaxChapter, throws ArgumentOutOfRangeException.
        DungeonMainLineAward cpdm = _dungeonMainLineAwardList[chaNum - 1];
        return cpdm;
    }


    #region 副本结束 已获奖励

    /// <summary>
    ///     结算副本奖励
    /// </summary>
    public void PlayOuitDungeonBT()
    {
        // Sends DUNGEONS_QUIT only once the dungeon is marked over; before that the call does
        // nothing.
        if (IsDungeonOver)
        {
            ((INotifier)Facade.Instance).SendNotification(DungeonsCommand.NAME, null, "DUNGEONS_QUIT");
        }
    }
    #endregion

    /// <summary>
    /// Formats seconds as HH:MM:SS with leading zeros; hours do not wrap at 24 and may exceed two
    /// digits. 3725 gives 01:02:05, or 02:05 when showT is false, which drops the hours instead of
    /// folding them into the minutes. Negative input gives 00:00:00 whatever showT is.
    /// </summary>
    public string GetTimeStr(long timeTemp, bool showT = true)
    {
        if (timeTemp < 0)
        {
            return "00:00:00";
        }
        long sec = timeTemp % 60;
        long min = timeTemp / 60 % 60;
        long hour = timeTemp / 3600;
        string secStr = string.Empty;
        string minStr = string.Empty;
        string hourStr = string.Empty;
        if (sec < 10)
        {
            secStr = "0";
        }
        secStr += sec;
        if (min < 10)
        {
            minStr = "0";
        }
        minStr += min;
        if (hour < 10)
        {
            hourStr = "0";
        }
        hourStr += hour;
        string timeStr;
        timeStr = hourStr + ":" + minStr + ":" + secStr;
        if (!showT)
        {
            timeStr = minStr + ":" + secStr;
        }
        return timeStr;
    }

    #region 怪物奇遇

    /// <summary>
    ///     怪物奇遇
    /// </summary>

    public void EncounterPageInfoResp(params object[] args)
    {
        nEncounterResp = args[1] as AdventureQueryAllResp;
    }

    public void ShowNewEncouter(params object[] args)
    {
    }

    /// <summary>
    /// First-in-first-out queue of CampWarPanel arguments; ReLoadEncounter shows and removes the
    /// head, one per call.
    /// </summary>
    private List<string> WaitEncounterList = new List<string>();

    /// <summary>
    /// Shows at most one queued panel per call, and only outside main-line dungeon scenes while no
    /// sweep runs. LoadScene and the end of a sweep call it again.
    /// </summary>
    private void ReLoadEncounter()
    {
        if (WaitEncounterList.Count > 0 && MapSceneManager.instance.getCurMapInfo().sceneType != ConfigGroup.SCENE_TYPE_DUNGEON_MAINLINE && !isSaoDanging)
        {
            UIManager.instance.ShowUIPanel("UI/Prefab/CampWar/CampWarPanel", true, WaitEncounterList[0], 0, null, 100, true);
            WaitEncounterList.RemoveAt(0);
        }
    }

    /// <summary>
    ///     获取分页面数据
    /// </summary>

    public void EncouterPageInfoReq(byte page)
    {
        // Records the page in mLastPage and sends the query through DungeonsCommand; LoadScene
        // always asks for page 1.
        mLastPage = page;
        var req = new AdventureQueryAllReq();
        ((INotifier)Facade.Instance).SendNotification(DungeonsCommand.NAME, req, "ENCOUNTER_GET_PAGE");
    }

    #endregion

    public void EncouterLeftPanelInfo(params object[] args)
    {
        _encounterLeftInfoResp = args[1] as DungeonAdventureInfoResp;
    }

    /// <summary>
    /// The encounter energy comes from the extra_1 field of the extra data.
    /// </summary>
    private void DungeonExtraInfo(params object[] args)
    {
        nDungeonExtraResp = args[1] as DungeonExtraDataResp;
        EncounterEngery = nDungeonExtraResp.extra_1;
    }

    /// <summary>
    /// args[0] is the sweep flag. When a sweep ends and encounters are queued, one of them is
    /// shown.
    /// </summary>
    private void SaoDangStart(params object[] args)
    {
        isSaoDanging = (bool)args[0];
        if (isSaoDanging) return;
        if (WaitEncounterList.Count <= 0) return;
        ReLoadEncounter();
    }

    /// <summary>
    ///     获取副本信息
    /// </summary>
    /// <param name="funType">副本类型</param>
    /// <param name="uiName">界面</param>
    /// <returns>bool值 是否成功</returns>
    public bool GetUIFunType(int sceneId, out string uiName, out string funType)
    {
        // Resolves a scene id to the panel to open and an argument string, and returns whether the
        // player may open it. Ids from 9999990 to 10000000 stand for main-line chapters: 9999993
        // gives "3#12", which passes once UI 7 is open and GetMaxChapter is at least 3. Scene type
        // 8 always succeeds with "#11".
        uiName = string.Empty;
        funType = "无";
        int chapterJie = 0;
        if (sceneId >= 9999990 && sceneId <= 10000000)
        {
            var funcReturn1 = ManagerTemplate<PlayerManager>.instance.isOpenUI(7);
            uiName = "UI/Prefab/Dungeons/DungeonsPanel";
            funType = (sceneId - 9999990) + "#12";
            funcReturn1 = funcReturn1 && isPassMainDungeon(funType);
            return funcReturn1;
        }
        // getMapInfo must return a map. The loop then finds the first dungeon row on this scene
        // and answers by the map's scene type.
        SceneTemplate map = MapSceneManager.instance.getMapInfo(sceneId);
        if (map.sceneType == 8)
        {
            funType = "#11";
            return true;
        }
        for (int i = 0; i < _dungeonTBL.data.Count; i++)
        {
            DungeonTemplate temp = _dungeonTBL.data[i];
            if (temp.sceneId == sceneId)
            {
                if (map.sceneType == ConfigGroup.SCENE_TYPE_DUNGEON_MAINLINE)
                {
                    var funcReturn = ManagerTemplate<PlayerManager>.instance.isOpenUI(7);
                    chapterJie = temp.dungeonId - chapterJie + 1;
                    uiName = "UI/Prefab/Dungeons/DungeonsPanel";
                    // funType is still "无" here. It has no '#', so isPassMainDungeon returns true
                    // and only UI 7 decides.
                    funcReturn = funcReturn && isPassMainDungeon(funType);
                    return funcReturn;
                }
                if (map.sceneType == ConfigGroup.SCENE_TYPE_DUNGEON_CHONGLOU)
                {
                    var funcReturn = ManagerTemplate<PlayerManager>.instance.isOpenUI(25);
                    uiName = "UI/Prefab/Dungeons/FloorPanel";
                    funType = "2";
                    return funcReturn;
                }
                if (map.sceneType == ConfigGroup.SCENE_TYPE_DUNGEON_BOSS)
                {
                    var funcReturn = ManagerTemplate<PlayerManager>.instance.isOpenUI(19);
                    uiName = "UI/Prefab/Dungeons/FloorPanel";
                    funType = "1";
                    return funcReturn;
                }
            }
        }
        return false;
    }


    /// <summary>
    ///     核对是否已经完成该副本
    /// </summary>
    /// <param name="funType">副本类型</param>
    /// <returns>bool值 是否成功</returns>
    public bool isPassMainDungeon(string funType)
    {
        // "null", "none" and strings without '#' pass. If any of 'a' to 'd' occurs, the first
        // character is treated as a prefix and skipped. The number before '#' is the chapter, and
        // the one after must be 11 to 19: "b2#15" passes once GetMaxChapter is at least 2, while
        // "2#20" never passes. Non-numeric text in either part makes int.Parse throw.
        if (funType == "null" || funType == "none")
        {
            return true;
        }
        int chapterJie = 0;
        for (int i = 0; i < 4; i++)
        {
            var doubleType = (char)(0x61 + i);
            if (funType.IndexOf(doubleType) != -1)
            {
                chapterJie = 1;
                break;
            }
        }
        int j = funType.IndexOf("#");
        if (j < 0)
        {
            return true;
        }
        int chapter = int.Parse(funType.Substring(chapterJie, j - chapterJie));
        int chajie = int.Parse(funType.Substring(j + 1));
        if ((chajie > 10) && (chajie < 20) && GetMaxChapter() >= chapter)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    ///     副本信息
    /// </summary>
    #region  副本信息获取


    public List<ExpTemplate> GetExpTemplateList(int chapet)
    {
        // Keeps one row per loc for the chapter, the last in table order winning, then returns
        // locs 1, 2, and so on in order. The locs must run from 1 without gaps, or the dictionary
        // lookup throws. nExpTemplateTbl is not loaded in OnInit, so it has to be assigned before
        // this is called.
        var tempReturnList = new List<ExpTemplate>();
        var dictemp = new Dictionary<int, ExpTemplate>();
        for (int i = 0; i < nExpTemplateTbl.data.Count; i++)
        {
            if (nExpTemplateTbl.data[i].para == chapet)
            {
                dictemp[nExpTemplateTbl.data[i].loc] = nExpTemplateTbl.data[i];
            }
        }
        for (int k = 0; k < dictemp.Count; k++)
        {
            tempReturnList.Add(dictemp[k + 1]);
        }
        return tempReturnList;
    }

    public ExpTemplate GetExpTemplateEx(int id)
    {
        for (int i = 0; i < nExpTemplateTbl.data.Count; i++)
        {
            if (nExpTemplateTbl.data[i].id == id)
            {
                return nExpTemplateTbl.data[i];
            }
        }
        return null;
    }
    #endregion

    /// <summary>
    /// Price value for a purchase index; 10 when the table is absent or the index is not found.
    /// </summary>
    public int getPracticeData(int tim)
    {
        if (nBuyPracticeDataTbl == null)
        {
            return 10;
        }
        for (int i = 0; i < nBuyPracticeDataTbl.data.Count; i++)
        {
            if (nBuyPracticeDataTbl.data[i].id == tim)
            {
                return nBuyPracticeDataTbl.data[i].price.val;
            }
        }
        return 10;
    }


    /// <summary>
    /// Returns the exact count match or, past the end of the table, the last row, so later
    /// purchases reuse that row. Returns null without a table; an empty table throws.
    /// </summary>
    public EnergyBuy GetEnergyBuyCfg(byte times)
    {
        if (_enerybuyTbl != null)
        {
            for (int i = 0; i < _enerybuyTbl.data.Count; i++)
            {
                if (_enerybuyTbl.data[i].count == times) return _enerybuyTbl.data[i];
            }
            return _enerybuyTbl.data[_enerybuyTbl.data.Count - 1];
        }
        return null;
    }


    public int GetVipBuyChanceby(string vip)
    {
        return 0;
    }

    /// <summary>
    ///     通过等级和内功等级返回怪物奇遇配置
    /// </summary>
    public Cfgadventure GetAdventureByLv(int lv, int innerLevel)
    {
        // First row whose level range lv[0]..lv[1] and inner-level range
        // innerLevel[0]..innerLevel[1] both contain the inputs, bounds inclusive; null if none
        // does.
        return _nEncounterTbl.data.Find(e => e.lv[0] <= lv && e.lv[1] >= lv && e.innerLevel[0] <= innerLevel && !(e.innerLevel[1] < innerLevel));
    }

    public Cfgadventure GetAdventureById(int id)
    {
        return _nEncounterTbl.data.Find(e => e.id == id);
    }

    public bool IsSpriteWorldAvailable()
    {
        return PlayerManager.instance.CheckOwnFunction(60);
    }

    /// <summary>
    /// First open-time row for the scene type, or null if there is none.
    /// </summary>
    public ActiveSceneTemplate GetSceneOpenTimeTemplate(int sceneType)
    {
        for (int i = 0; i < nActiveSceneTimeTbl.data.Count; i++)
        {
            if (nActiveSceneTimeTbl.data[i].sceneType == sceneType)
            {
                return nActiveSceneTimeTbl.data[i];
            }
        }
        return null;
    }

    public Cfgadventure GetEncounterTemplate(long nBossID)
    {
        for (int i = 0; i < _nEncounterTbl.data.Count; i++)
        {
            if (_nEncounterTbl.data[i].bossId == nBossID)
            {
                return _nEncounterTbl.data[i];
            }
        }
        return null;
    }

    public Cfgadventure GetAdventureData(int id)
    {
        return _nEncounterTbl.data.Find(e => e.id == id);
    }

    public List<DungeonChallengecfg> GetDungeonChallengeList()
    {
        return _nDungeonChanllengeTbl.data;
    }

    /// <summary>
    /// Returns the first slot, in list order, whose end minute is after the current minute. If
    /// every slot has ended, the first slot's times are kept, and with no row for the scene type
    /// both stay 0. Times are minutes of the day, so 1230 is 750.
    /// </summary>
    public void GetOpenBossHomeTime(int sceneType, out int StarTime, out int EndTime)
    {
        StarTime = 0;
        EndTime = 0;
        int hour;
        int min;
        int sec;
        TimeManager.instance.GetTimeFormat(out hour, out min, out sec);
        int currentTime = hour * 60 + min;
        for (int i = 0; i < nActiveSceneTimeTbl.data.Count; i++)
        {
            if (nActiveSceneTimeTbl.data[i].sceneType == sceneType)
            {
                ActiveSceneTemplate actTemp = nActiveSceneTimeTbl.data[i];
                List<TimeConfig> timeList = actTemp.time;
                for (int k = 0, max = timeList.Count; k < max; k++)
                {
                    int stime = timeList[k].openTime / 100 * 60 + timeList[k].openTime % 100;
                    int etime = timeList[k].closeTime / 100 * 60 + timeList[k].closeTime % 100;
                    if (k == 0)
                    {
                        StarTime = stime;
                        EndTime = etime;
                    }
                    if (currentTime < etime)
                    {
                        StarTime = stime;
                        EndTime = etime;
                        return;
                    }
                }
                return;
            }
        }
    }

    /// <summary>
    /// 时间数据
    /// </summary>
    /// <param name="sceneType"></param>
    /// <returns></returns>
    public bool IsOpenBossHome(int sceneType)
    {
        // Negative scene types and scene types with no row count as open. Otherwise the current
        // minute must fall inside some slot, start included and end excluded: a 1200–1300 slot
        // covers 720 to 780, so 12:59 is open and 13:00 is not.
        if (sceneType < 0)
        {
            return true;
        }
        int hour;
        int min;
        int sec;
        TimeManager.instance.GetTimeFormat(out hour, out min, out sec);
        int currentTime = hour * 60 + min;
        for (int i = 0; i < nActiveSceneTimeTbl.data.Count; i++)
        {
            if (nActiveSceneTimeTbl.data[i].sceneType == sceneType)
            {
                ActiveSceneTemplate actTemp = nActiveSceneTimeTbl.data[i];
                List<TimeConfig> timeList = actTemp.time;
                for (int k = 0, max = timeList.Count; k < max; k++)
                {
                    int stime = timeList[k].openTime / 100 * 60 + timeList[k].openTime % 100;
                    int etime = timeList[k].closeTime / 100 * 60 + timeList[k].closeTime % 100;

                    if (currentTime >= stime && currentTime < etime)
                    {
                        return true;
                    }
                }
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Seconds until the close of the first slot, in list order, that closes at or after now,
    /// counted in seconds of the day. Returns -1 when every slot has closed or there is no row.
    /// Closing at 2200 checked at 21:30:00 gives 79200 - 77400 = 1800; start times are not checked.
    /// </summary>
    public int GetOpenBossHomeEndTime(int sceneType)
    {
        int hour;
        int min;
        int sec;
        TimeManager.instance.GetTimeFormat(out hour, out min, out sec);
        int currentTime = hour * 3600 + min * 60 + sec;
        for (int i = 0; i < nActiveSceneTimeTbl.data.Count; i++)
        {
            if (nActiveSceneTimeTbl.data[i].sceneType == sceneType)
            {
                ActiveSceneTemplate actTemp = nActiveSceneTimeTbl.data[i];
                List<TimeConfig> timeList = actTemp.time;
                for (int k = 0, max = timeList.Count; k < max; k++)
                {
                    int etime = timeList[k].closeTime / 100 * 3600 + timeList[k].closeTime % 100 * 60;
                    if (currentTime <= etime)
                    {
                        return etime - currentTime;
                    }
                }
                return -1;
            }
        }
        return -1;
    }
    /// <summary>
    /// 获得当日ui一起剩余挑战次数
    /// </summary>
    /// <returns></returns>
    public int GetCurrentBossDungeonCanEnterTimes()
    {
        // The template comes from mDt when set, otherwise from nStateTimeResp.dungeon_id, and is
        // cached in mDt either way. The result is enterCount minus the used count in bossTimeResp,
        // or enterCount when the dungeon has no entry; enterCount 3 with 1 used gives 2.
        // bossTimeResp must be loaded, and nStateTimeResp too while mDt is null.
        var d = mDt ?? _dungeonTBL.data.Find(e => e.dungeonId == nStateTimeResp.dungeon_id);
        mDt = d;
        if (d == null)
        {
            return 0;
        }
        var lf = ManagerTemplate<DungeonsManager>.instance.bossTimeResp;
        int t = d.enterCount;
        for (int i = 0; i < lf.times.Length; i++)
        {
            if (lf.times[i].dungeon_id == d.dungeonId)
            {
                t = d.enterCount - lf.times[i].times;
                break;
            }
        }
        var time = 0 + t;
        return time;
    }

    /// <summary>
    /// Stores the VIP counts, recomputes FB_VIP_DUNGEON and dispatches VIP_DUNGEON_INFO_CHANGE.
    /// </summary>
    private void OnGetVipDungeonInfo(object[] args)
    {
        dungeonVipInfoResp = args[1] as DungeonVipInfoResp;
        updateVipDungeonRedPoint();
        EventManager.instance.DispatchEvent(instance, "VIP_DUNGEON_INFO_CHANGE");
    }

    private void OnVipChange(params object[] args)
    {
        updateVipDungeonRedPoint();
        EventManager.instance.DispatchEvent(instance, "VIP_DUNGEON_INFO_CHANGE");
    }

    /// <summary>
    /// Both points depend on level conditions through CheckDungeonActive, so both are recomputed
    /// here; a VIP change recomputes only the VIP one.
    /// </summary>
    private void OnLvChange(params object[] args)
    {
        updateVipDungeonRedPoint();
        updateSingleDungeonRedPoint();
        EventManager.instance.DispatchEvent(DungeonsManager.instance, "VIP_DUNGEON_INFO_CHANGE");
    }

    private void OnGetPersonalDungeonInfo(object[] args)
    {
        dungeonSingleInfoResp = args[1] as DungeonSingleInfoResp;
        updateSingleDungeonRedPoint();
        EventManager.instance.DispatchEvent(instance, "PERSONAL_DUNGEON_INFO_CHANGE");
    }
    /// <summary>
    /// Requires UI checkFunction to be open, and every condition of type 1 level, 2 power, 3 VIP
    /// and 9 inner level to be met. Other types, including the time types IsOpenDungeon reads, are
    /// ignored. Unlike IsOpenDungeon, it produces no message and keeps evaluating after a failure.
    /// </summary>
    public bool CheckDungeonActive(DungeonTemplate template, int checkFunction)
    {
        if (!ManagerTemplate<PlayerManager>.instance.isOpenUI(checkFunction))
            return false;
        List<Cond> conds = template.conds;
        bool result = true;
        for (int i = 0; i < conds.Count; ++i)
        {
            switch (conds[i].type)
            {
                case 1:
                    result = result && PlayerManager.me.lv >= conds[i].value;
                    break;
                case 2:
                    result = result && PlayerManager.me.power >= conds[i].value;
                    break;
                case 3:
                    result = result && PlayerManager.me.vip >= conds[i].value;
                    break;
                case 9:
                    result = result && PlayerManager.me.inner_lv >= conds[i].value;
                    break;
                default:
                    break;
            }
        }
        return result;
    }

    /// <summary>
    /// Counts the type 1005 first-layer dungeons that are active under UI 115 and still have
    /// entries left, treating a missing count entry as none used. The count goes to FB_VIP_DUNGEON;
    /// two active dungeons, one of them at its enterCount, give 1.
    /// </summary>
    private void updateVipDungeonRedPoint()
    {
        List<DungeonTemplate> dungeonTemplates = GetDungeonDataByType(1005);
        int count = 0;
        for (int i = 0; i < dungeonTemplates.Count; ++i)
        {
            if (CheckDungeonActive(dungeonTemplates[i], 115))
            {
                NetProtocol.IdTimesKill timesKill = GetVipDungeonTimes(dungeonTemplates[i].dungeonId);
                if (timesKill == null || timesKill.times < dungeonTemplates[i].enterCount)
                {
                    count += 1;
                }
            }
        }

        ManagerTemplate<RedPointManager>.instance.updateRedPoint("FB_VIP_DUNGEON", count);
    }

    /// <summary>
    /// Same count for the type 1006 dungeons under UI 117, written to FB_SINGLE_DUNGEON.
    /// </summary>
    private void updateSingleDungeonRedPoint()
    {
        List<DungeonTemplate> dungeonTemplates = GetDungeonDataByType(1006);
        int count = 0;
        for (int i = 0; i < dungeonTemplates.Count; ++i)
        {
            if (CheckDungeonActive(dungeonTemplates[i], 117))
            {
                NetProtocol.IdTimesKill timesKill = GetSingleDungeonTimes(dungeonTemplates[i].dungeonId);
                if (timesKill == null || timesKill.times < dungeonTemplates[i].enterCount)
                {
                    count += 1;
                }
            }
        }

        ManagerTemplate<RedPointManager>.instance.updateRedPoint("FB_SINGLE_DUNGEON", count);
    }

    /// <summary>
    /// Entry for the dungeon from the last VIP response; null before that response and when the
    /// dungeon is absent.
    /// </summary>
    public NetProtocol.IdTimesKill GetVipDungeonTimes(int dungeonId)
    {
        if (dungeonVipInfoResp == null)
            return null;
        for (int i = 0; i < dungeonVipInfoResp.info.Length; ++i)
        {
            if (dungeonVipInfoResp.info[i].dungeon_id == dungeonId)
            {
                return dungeonVipInfoResp.info[i];
            }

        }
        return null;
    }

    public NetProtocol.IdTimesKill GetSingleDungeonTimes(int dungeonId)
    {
        if (dungeonSingleInfoResp == null)
            return null;
        for (int i = 0; i < dungeonSingleInfoResp.info.Length; ++i)
        {
            if (dungeonSingleInfoResp.info[i].dungeon_id == dungeonId)
            {
                return dungeonSingleInfoResp.info[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Sends the entry request directly and clears TaskManager.ActiveTaskID, as LoadScene does for
    /// several dungeon scenes.
    /// </summary>
    public void EnterUndergroundPalace()
    {
        UndergroundPalaceReq req = new UndergroundPalaceReq();
        ProtocolManager.instance.SendMessage(CommandCode.UNDERGROUND_PALACE_REQ, req);
        TaskManager.instance.ActiveTaskID = 0;
    }
    #region 打副本boss一键领取奖励回包
    /// <summary>
    /// Reuses the sweep reward panel for the boss one-key result; a nonzero result code is ignored
    /// without any message.
    /// </summary>
    private void OnGetDungeonBossOneKeyReward(object[] args)
    {
        if ((int)args[0] != 0)
            return;
        var mGridReward = args[1] as DungeonBossOneKeyResp;
        GameObject _UI = UIManager.instance.ShowUIPanel("UI/Prefab/Dungeons/SaoDangRewardPanel");
        SaoDangRewardPanel _Panel = _UI.GetComponent<SaoDangRewardPanel>();
        if (_Panel == null) return;
        _Panel.gameObject.SetActive(true);
        _Panel.SetInfo(mGridReward);
    }
    #endregion

    /// <summary>
    /// 按副本类型获取剩余挑战次数
    /// </summary>
    public int getDungeonChallengeCountByType(int type)
    {
        // 19 and 25 are the ids GetUIFunType checks for the boss and Chonglou panels. 19 delegates
        // to bossDungeonChallengeTimes, and 25 uses the Chonglou formula without
        // ReceiveFloorState's extra try. 40 gives 10 minus practice times plus VIP times; a
        // missing response or any other type gives 0.
        if (type == 19)
        {
            return bossDungeonChallengeTimes();
        }
        if (type == 25)
        {
            if (chongLouStateResp == null)
            {
                return 0;
            }
            return 2 - chongLouStateResp.reset_times + chongLouStateResp.vip_reset_times;
        }
        if (type == 40)
        {
            if (nMyPracticeInfoResp == null)
            {
                return 0;
            }
            return 10 - nMyPracticeInfoResp.times + nMyPracticeInfoResp.vip_times;
        }
        return 0;
    }

    /// <summary>
    /// Loads from the DramaDungeon texture folder through Pool; the as-cast gives null when the
    /// loaded object is not a Texture.
    /// </summary>
    public Texture GetTexture(string name)
    {
        Texture texture = Pool.GetPrefab("UI/Texture/DramaDungeon/" + name) as Texture;
        return texture;
    }
}
