/*
 * Keeps the client's guild state in one singleton and drives the guild red-point badges and guild
 * UI updates from it. OnInit loads the guild config tables, registers the red-point tree, and
 * subscribes handlers to game events and server protocol messages. Each handler stores the latest
 * response in a public field or list, recomputes the affected red points, and dispatches an event
 * or refreshes an open panel. Query methods and permission checks then read those stored responses
 * and config tables, and many of them assume the matching response has already arrived. A
 * GuildTicker added at init re-evaluates the fruit-tree red point about once a second.
 */
using UnityEngine;
using PrireLin.Managers;
using PrireLin.Net.Protocol;
using Config;
using PrireLin.Interfaces;
using System.Collections.Generic;
using NetProtocol;
using System;

/// <summary>
/// Other code, and this class itself, reach the single instance through
/// ManagerTemplate&lt;GuildManager&gt;.instance. OnInit and OnDispose override the template's setup
/// and teardown hooks.
/// </summary>
public class GuildManager : ManagerTemplate<GuildManager>
{
    /// <summary>Guild boss reward kinds (GuildRewardReq.type): the clear reward and the rank reward.</summary>
    public enum REWARDS_TYPE { First = 1, Rank = 2 }
    /// <summary>What GuildDungeonProgress.is_rewarded records as claimed (the REWARDS_TYPE values).</summary>
    public enum REWARDED { Normal = REWARDS_TYPE.First, Rank = REWARDS_TYPE.Rank }
    // 帮派最大红包数
    public const int MAX_GUILD_RED_ENVOLOPE_NUM = 10;
    //帮派的配置信息
    Config.GuildUpgradeInfoTbl _guilduptpl;
	/// <summary>
	/// Donation rows are looked up by id through GetGuildDonateConfig. The donate red point and the
	/// donate checks read row 1 for the coin option and row 2 for the gold option.
	/// </summary>
	Config.GuildDonateTbl _guildDoantetpl;
	Config.GuildAreaInfoTbl _guildManortpl;
	Config.GuildLogConfigTbl _guildLogtpl;

    /// <summary>
    /// Stays null until the first storage response with op 1 arrives. _OnGuildStorageInfoUpdated
    /// ignores every other op until then, and OnGetMyMemberInfo keeps requesting storage info while
    /// it is null.
    /// </summary>
    List<GuildStorageGoods> _guildStorageGoods = null;
    public List<GuildStorageGoods> guildStorageGoods
    {
        get
        {
            return _guildStorageGoods;
        }
        private set
        {
            _guildStorageGoods = value;
        }
    }

	//公示板
	const int GUILD_PRESENT_MAX_NUM = 10;		// 帮派公示板的条目数
   
    //帮派个人排行榜
    private List<NetProtocol.GuildRankInfo> GuildRankList;
   
    //管理领地信息
    public NetProtocol.GuildManorStageResp manorStageInfo;
    
    //帮派信息 PlayerInfo

    public NetProtocol.GuildDetailInfo guildInfo;

    public NetProtocol.MemberDetailInfo memberInfo;
 
    //保存是否第一进入游戏 
    private bool IsInitHasGuild;
    
    //申请加入帮派保存gid
    public List<long> appliedGuildIDList;
	
   // 帮派商店
    private Config.GuildShopDataTbl _GuildShopDataTbl;
	public bool isGuildStorageViewOpen = false;
    //地下城数据
    public NetProtocol.DungeonGuildResetResp dungeonGuildResetInfo;
    //幸运宝箱地下城数据
    public DungeonGuildGuildDataTbl _DungeonGuildGuildDataTbl;
    //地下城怪物数据
    public DungeonGuildDungeonDataTbl _DungeonGuildDungeonDataTbl;
    //帮派副本 数据
    public GuildDungeonDataTbl _GuildDungeonDataTbl;
    /// <summary>
    /// Loaded from the same config table as _GuildDungeonDataTbl, so GetGuildDungeon and
    /// GetBossDungeonCfgById search the same rows.
    /// </summary>
    public GuildDungeonDataTbl _BossDungeonDataTbl;
    //帮派摇钱树数据
    public DataGuildTreeWeekRewardTbl _GuildTreeWeekRewardTbl;
    public DataGuildTreeTbl _GuildTreeTbl;
    public DataGuildTreeLevelTbl _GuildTreeLevelTbl;
    public DataGuildTreeFruitNumMaxTbl _GuildTreeFruitNumMaxTbl;
    public DataGuildTreeFruitTbl _GuildTreeFruitTbl;
    // 帮派战相关
    public List<int> FlagIDs = new List<int>();

	/// <summary>
	/// Set to true each time a dungeon rank response arrives. Nothing in this class sets it back to
	/// false.
	/// </summary>
	public bool isGuildDungeonRankChanged = true;

    /// <summary>
    /// Keyed by the id of the skill that a guild-skill effect modifies, not by the guild skill's
    /// own id. Filled by CalculateAllCdAndAnger and CalculateNewAddSkillCdAndAnger.
    /// </summary>
    private Dictionary<int, GuildSkillCDAnage> guildSkillCDAnageDict = new Dictionary<int, GuildSkillCDAnage>();
	/// <summary>
	/// Holds the cooldown and use-cost modifiers for one affected skill. The _cd pair comes from a
	/// rune config's cdTime fixed and percent values, and the _anger pair from the first entry of
	/// its useCost list; the anger fields stay 0 when that list is empty.
	/// </summary>
	public class GuildSkillCDAnage
	{
		public int skillId ;
		public int _cdValue ;
		public int _cdPresent ;
		public int _angerValue ;
		public int _angerPresent ;
	}

	public Dictionary<int, GuildSkillCDAnage> GuildSkillCDAnageDict
	{
		get{ return guildSkillCDAnageDict;}
	}

    // 红包表格
    private GuildRedEnvolopeDataTbl _guildRedEnvolopeDataTbl = null;
    public GuildRedEnvolopeDataTbl guildRedEnvolopeDataTbl
    {
        get
        {
            return _guildRedEnvolopeDataTbl;
        }
        set
        {
            _guildRedEnvolopeDataTbl = value;
        }
    }

	// 帮派公示板的配置表
	private DataGuildPresentTbl _dataGuildPresentTbl = null;
	public DataGuildPresentTbl dataGuildPresentTbl
	{
		get
		{
			return _dataGuildPresentTbl;
		}
	}

	// 帮派活动的配置表
	private DataGuildActivityTbl _dataGuildActivityTbl = null;
	public DataGuildActivityTbl dataGuildActivityTbl
	{
		get
		{
			return _dataGuildActivityTbl;
		}
	}
	
	// 帮派技能的配置表
	private GuildSkillDataTbl _dataGuildSkillTbl = null;
	public GuildSkillDataTbl dataGuildSkillTbl
	{
		get
		{
			return _dataGuildSkillTbl;
		}
	}

    //记录当前帮派的属性
    private Dictionary<string, int> _guildSkillPropertiesMap = null;
	/// <summary>
	/// Sums the flat property values of every learned guild skill, keyed by property type. It is
	/// created on first access and rebuilt only by _ResetGuildSkillsProperties.
	/// </summary>
	public Dictionary<string, int> guildSkillProopertiesMap
	{
		get
		{
			if(null == _guildSkillPropertiesMap)
			{
				_guildSkillPropertiesMap = new Dictionary<string, int>();
			}
			return _guildSkillPropertiesMap;
		}
	}

    //记录当前帮派的百分比属性
    private Dictionary<string, int> _guildSkillPerPropertiesMap = null;
	/// <summary>
	/// Works like the flat map but sums the perAttr list, which holds the percentage values of each
	/// learned skill.
	/// </summary>
	public Dictionary<string, int> guildSkillPerPropertiesMap
	{
		get
		{
			if(null == _guildSkillPerPropertiesMap)
			{
				_guildSkillPerPropertiesMap = new Dictionary<string, int>();
			}
			return _guildSkillPerPropertiesMap;
		}
	}

	/// <summary>
	/// Holds distinct guild-skill ids whose config rows match the player's career.
	/// _ResetGuildSkillIds fills it only while it is empty, so it is built once per session.
	/// </summary>
	List<int> _guildSkillIds = null;
	public List<int> guildSkillIds
	{
		get
		{
			if(null == _guildSkillIds)
			{
				_guildSkillIds = new List<int>();
			}
			return _guildSkillIds;
		}
	}

	/// <summary>
	/// Outdoor scene ids from the area table, with duplicates dropped while OnInit walks the table.
	/// </summary>
	private List<long> outdoorSceneIdList = new List<long>();
	public List<long> OutdoorSceneIdList
	{
		get
		{
			return outdoorSceneIdList;
		}
	}

    DungeonTemplate mNuggetDungeonEnterCfg = null;

	public NetProtocol.DungeonGuildSingleStateResp mDGSSR;

	public NetProtocol.GuildDungeonGuildRewardResp mGDGRR;

	public NetProtocol.GuildDungeonRewardResp mGDRR;

	public NetProtocol.GuildManorInfoResp mGMIR;

	private NetProtocol.GuildManorInfoResp _manorInfoData;

	//获取我的领地
	private NetProtocol.ManorInfo myGuildOwndManor;
	/// <summary>
	/// Set only by SetMyManorInfo. It is null when the guild owns no manor in the last mGMIR, or
	/// when no manor or guild info is loaded.
	/// </summary>
	public NetProtocol.ManorInfo MyGuildOwndManor
	{
		get
		{
			return myGuildOwndManor;
		}
	}
	/// <summary>
	/// Finds the manor whose master guild id equals the player's guild id. It needs both mGMIR and
	/// a guildInfo with a non-zero id; otherwise the manor stays null.
	/// </summary>
	public void SetMyManorInfo()
    {
        myGuildOwndManor = null;
        bool bNewRed = false;
        if (null != mGMIR && ManagerTemplate<GuildManager>.instance.guildInfo!=null && ManagerTemplate<GuildManager>.instance.guildInfo.id != 0)
        {
            // The loop does not break, so if several manors list this guild as master, the last
            // one in manor_info wins.
            for (int i = 0; i < mGMIR.manor_info.Length; i++)
            {
                if (mGMIR.manor_info[i].master.guildid == ManagerTemplate<GuildManager>.instance.guildInfo.id)
                {
                    myGuildOwndManor = mGMIR.manor_info[i];
                    bNewRed = true;
                }
            }
        }
        // The manor badge lights only when a manor is owned and isOpendManorRedPoint is still
        // false. OnGetManorStage resets that flag to false on every stage message.
        ManagerTemplate<RedPointManager>.instance.updateRedPoint("CAMPWAR_MANOR", bNewRed && !isOpendManorRedPoint);
    }


	/// <summary>
	/// New entries are appended at the end, and the newest is read from the end.
	/// _AdjustGuildPresent trims from the front so at most GUILD_PRESENT_MAX_NUM entries remain.
	/// </summary>
	List<NetProtocol.GuildPresentInfoResp> _guildPresentInfos = null;
	public List<NetProtocol.GuildPresentInfoResp> guildPresentInfos
	{
		get
		{
			if(null == _guildPresentInfos)
			{
				_guildPresentInfos = new List<GuildPresentInfoResp>();
			}
			return _guildPresentInfos;
		}
	}
	public NetProtocol.GuildPresentStatusResp guildPresentStatus;
	
	List<NetProtocol.SkillLv> _learntGuildSkills = null;
	public List<NetProtocol.SkillLv> learntGuildSkills
	{
		get
		{
			if(null == _learntGuildSkills)
			{
				_learntGuildSkills = new List<SkillLv>();
			}
			return _learntGuildSkills;
		}
	}
	
	/// <summary>
	/// Maps skill id to the highest level seen. _AddLearntGuildSkillLevelMap never lowers a stored
	/// level, so only a full reset from a GuildSkillResp can make it smaller.
	/// </summary>
	Dictionary<Int16, Int16> _guildSkillLevelMap = null;
	public Dictionary<Int16, Int16> guildSkillLevelMap
	{
		get
		{
			if(null == _guildSkillLevelMap)
			{
				_guildSkillLevelMap = new Dictionary<Int16, Int16>();
			}
			return _guildSkillLevelMap;
		}
	}

	/// <summary>
	/// Holds other players' unclaimed envelopes for the main screen, newest last. Entries leave the
	/// queue when their state becomes non-zero, and OnQuitResp clears it.
	/// </summary>
	List<GuildRedEnvolopeInfo> _newGuildRedEnvolopes = null;
	public List<GuildRedEnvolopeInfo> newGuildRedEnvolopes
	{
		get
		{
			if(null == _newGuildRedEnvolopes)
			{
				_newGuildRedEnvolopes = new List<GuildRedEnvolopeInfo>();
			}
			return _newGuildRedEnvolopes;
		}
	}
	
	/// <summary>
	/// Holds the full envelope list. A full refresh replaces its contents without a size cap, while
	/// a single give response caps it at MAX_GUILD_RED_ENVOLOPE_NUM through _AddGuildRedEnvolope.
	/// </summary>
	List<GuildRedEnvolopeInfo> _guildRedEnvolopes = null;
	public List<GuildRedEnvolopeInfo> guildRedEnvolopes
	{
		get
		{
			if(null == _guildRedEnvolopes)
			{
				_guildRedEnvolopes = new List<GuildRedEnvolopeInfo>();
			}
			return _guildRedEnvolopes;
		}
		private set
		{
			_guildRedEnvolopes = value;
		}
	}
	
	/// <summary>
	/// Its boss_list is sorted with GuildDungeonProgressSortComparer on arrival.
	/// UpdateShineFor_GuildBOSS reads it, and OnQuitResp clears it to null.
	/// </summary>
	public NetProtocol.GuildDungeonResp bossDungeonResp;

	public NetProtocol.GuildDungeonFinishTimeResp finishTimeResp;
	//帮派地下城消息
	public NetProtocol.GuildDungeonRankResp mGuildDungeonRankResp;

	public NetProtocol.GuildDungeonStateResp mGDSR;

	public NetProtocol.BlessingListResp blessingListResp;
	
	public NetProtocol.BlessingResp blessingResp;

    //职位变化
    public int viceLeaderCount = 0;
    /// <summary>
    /// Both this and viceLeaderCount are reset and recounted over the whole member dictionary on
    /// every member list response, including partial updates.
    /// </summary>
    public int goupLeaderCount = 0;

	//领地战信息
	public NetProtocol.GuildWarFightInfoResp guildWarFightInfoResp;

    List<Vector3> _fruitSeedLocalPositions = null;
    public List<Vector3> fruitSeedLocalPositions
    {
        get
        {
            if (null == _fruitSeedLocalPositions)
            {
                _fruitSeedLocalPositions = new List<Vector3>();
            }
            return _fruitSeedLocalPositions;
        }
    }

	//帮派的领取树数据消息
	public NetProtocol.GuildTreeInfoResp guildTreeInfo;

	//帮派boss历险信息
	public NetProtocol.AdventureQueryAllResp adventureResp;

	//帮派boss历险排行
	public NetProtocol.GuildDungeonRankResp guildDungeonRankResp;
	/// <summary>
	/// Created once by _AddTicker during OnInit and registered as a tick object.
	/// </summary>
	private GuildTicker _ticker = null;

	/// <summary>
	/// While true, UpdateGuildStorageNewGoodsRedPoint ignores requests to turn the new-goods badge
	/// on, though it still allows turning it off.
	/// </summary>
	public bool isShowingStorageView;

    /// <summary>
    /// Fetches the goods config once and passes it to the career and currency checks. If the config
    /// lookup returns null, those two checks both fail.
    /// </summary>
    public bool CanExchange(GuildStorageGoods goods)
	{
		Goodscfg cfgA = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(goods.goods.goods_id);

		// The checks short-circuit left to right. The time check runs first and fails at once when
		// memberInfo is null, so the later checks never run in that case.
		return CanExchangeByTime(goods) && CanExchangeByCareer(cfgA, goods) && CanExchangeByCurrency(cfgA, goods) && CanExchangeByProtecting(goods);
	}

	/// <summary>
	/// Allows exchange only once 24 hours (86,400 seconds) have passed since memberInfo.quit_time.
	/// For example, with quit_time 1,000 and a server time of 87,400, the difference is exactly
	/// 86,400 and the check passes.
	/// </summary>
	public bool CanExchangeByTime(GuildStorageGoods goods)
	{
		if(null == memberInfo)
		{
			return false;
		}

		return ((int)ManagerTemplate<TimeManager>.instance.CurServerTimeSec()) - memberInfo.quit_time >= 24 * 3600;
	}

	public bool CanExchangeByCareer(Goodscfg cfg, GuildStorageGoods goods)
	{
		return null != cfg && (ConfigGroup.CAREER_UNLIMITED == cfg.career || cfg.career == PlayerManager.me.career);
	}

	/// <summary>
	/// The price is multiplied by the stack's total count. For example, a donatePrice of 20 with a
	/// total of 3 needs at least 60 donate points.
	/// </summary>
	public bool CanExchangeByCurrency(Goodscfg cfg, GuildStorageGoods goods)
	{
		return null != cfg && cfg.donatePrice * goods.goods.total <= PlayerManager.me.donate;
	}

	/// <summary>
	/// Any player may take goods with an empty priority list. A player named in the list may take
	/// them at once. Everyone else must wait until the server time reaches data.time, because the
	/// check passes when data.time minus now is zero or less.
	/// </summary>
	public bool CanExchangeByProtecting(GuildStorageGoods data)
	{
		//unset protect player
		if(0 == data.priority.Length)
		{
			return true;
		}
		//if in protect list return true
		if(Array.FindIndex(data.priority, (e) => e == PlayerManager.me.id) >= 0)
		{
			return true;
		}

		//check protect period
		return data.time - ((int)ManagerTemplate<TimeManager>.instance.CurServerTimeSec()) <= 0;
	}


	/// <summary>
	/// Builds a fresh empty status and a present entry naming the local player, then feeds the
	/// entry through the normal info handler. The entry is therefore queued, trimmed and announced
	/// exactly as a server entry would be.
	/// </summary>
	public void TestGuildPresent()
	{
		//测试代码
		this.guildPresentStatus = new GuildPresentStatusResp();

		int errCode = 0;
		GuildPresentInfoResp info = new GuildPresentInfoResp();
		info.playerid = PlayerManager.me.id;
		info.playername = PlayerManager.me.nick_name;

		_OnGuildPresentInfoUpdated(errCode, info);
	}

	/// <summary>
	/// Always uses the first row of the present table. It returns null only when the table itself
	/// was not loaded; an empty data list would throw instead.
	/// </summary>
	public Config.DataGuildPresent GetGuildPresentConfig()
	{
		return dataGuildPresentTbl == null ? null : dataGuildPresentTbl.data[0];
	}

	public int GetGuildLevel()
	{
		return guildInfo != null ? guildInfo.level : 0;
	}

    /// <summary>
    /// Returns the first reward band whose rank is at least the player's rank, which relies on
    /// rankRewards being in ascending order. With bands 1, 3 and 10, rank 5 returns 10 and rank 11
    /// returns 0. A rank of 0 means unranked and returns 0.
    /// </summary>
    public static int GetMyRewardsRank(Config.GuildDungeon cfgData, GuildDungeonProgress progress)
    {
        if (0 == progress.rank)
        {
            return 0;
        }

        for (int i = 0; i < cfgData.rankRewards.Count; ++i)
        {
            if (cfgData.rankRewards[i].rank >= progress.rank)
            {
                return cfgData.rankRewards[i].rank;
            }
        }

        return 0;
    }

    /// <summary>
    /// Linear search by id. It returns null when no row matches.
    /// </summary>
    public Config.GuildDungeon GetGuildDungeon(int leve)
    {
        for (int i = 0; i < _GuildDungeonDataTbl.data.Count; ++i)
        {
            if (_GuildDungeonDataTbl.data[i].id == leve)
            {
                return _GuildDungeonDataTbl.data[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Needs memberInfo to be non-null. It returns true once 24 hours have passed since join_time;
    /// for example, joining at 0 passes at server second 86,400.
    /// </summary>
    public bool CanGetGuildMoneyByDonate()
    {
        return ManagerTemplate<TimeManager>.instance.CurServerTimeSec() - memberInfo.join_time >= 24 * 3600;
    }

    /// <summary>
    /// Needs mGDGRR to have arrived. It reports whether the given id appears in the process array
    /// of the last guild reward response.
    /// </summary>
    public bool IsHaveGetRewardAll(int id)
    {
        for (int i = 0; i < mGDGRR.process.Length; i++)
        {
            if (mGDGRR.process[i] == id)
            {
                return true;
            }
        }
        return false;
    }


    /// <summary>
    /// Builds a new list of shop rows whose level equals the argument, keeping the table's order.
    /// It returns an empty list when no row matches.
    /// </summary>
    public List<Config.GuildShopItem> GetShopItemList(int leve)
    {
        List<Config.GuildShopItem> dataThis = new List<Config.GuildShopItem>();
        for (int i = 0; i < _GuildShopDataTbl.data.Count; i++)
        {
            if (_GuildShopDataTbl.data[i].level == leve)
            {
                dataThis.Add(_GuildShopDataTbl.data[i]);
            }
        }
        return dataThis;
    }

    /// <summary>
    /// Needs adventureResp to be non-null. It keeps every adventure whose reward_state is not 1,
    /// plus the player's own adventures whatever their state.
    /// </summary>
    public AdventureInfo[] GetAvailableAdventureInfoList()
    {
        return Array.FindAll(adventureResp.adventure_list, (e) => e.reward_state != 1 || e.player_info.id == PlayerManager.me.id);
    }

    /// <summary>
    /// Collects the dungeon rows that belong to one box level. Ids run from that level's dungeonId
    /// up to, but not including, the next level's dungeonId. A box row must exist for leve, because
    /// data is read without a null check.
    /// </summary>
    public List<Config.DungeonGuildDungeon> GetLeveNuggetDungeonData(int leve)
    {
        Config.DungeonGuildGuild data = GetLeveNuggetsBox(leve);
        Config.DungeonGuildGuild dataNext = GetLeveNuggetsBox(leve + 1);

        int maxId = 0;
        // For the last level there is no next row, so the upper bound is dungeonId + 10000. For
        // example, if level 3 starts at 30001 and no level 4 exists, ids 30001 to 40000 are taken.
        if (dataNext == null)
        {
            maxId = data.dungeonId + 10000;
        }
        else
        {
            maxId = dataNext.dungeonId;
        }

        List<Config.DungeonGuildDungeon> list = new List<DungeonGuildDungeon>();
        for (int i = 0; i < _DungeonGuildDungeonDataTbl.data.Count; ++i)
        {
            Config.DungeonGuildDungeon curData = _DungeonGuildDungeonDataTbl.data[i];
            // The range is half-open. If level 3 starts at 30001 and level 4 at 40001, the id
            // 40001 belongs only to level 4.
            if (curData.id >= data.dungeonId && curData.id < maxId)
            {
                list.Add(curData);
            }
        }
        return list;
    }
    /// <summary>
    /// Treats wave as a row index and clamps it to the table. With 5 rows, a wave of 7 returns row
    /// 4 and a wave of -1 returns row 0. An empty table still throws.
    /// </summary>
    public Config.DungeonGuildDungeon GetNuggetDungeonData(int wave)
    {
        if (wave >= _DungeonGuildDungeonDataTbl.data.Count)
        {
            return _DungeonGuildDungeonDataTbl.data[_DungeonGuildDungeonDataTbl.data.Count - 1];
        }
        if (wave < 0)
        {
            return _DungeonGuildDungeonDataTbl.data[0];
        }
        return _DungeonGuildDungeonDataTbl.data[wave];
    }

    // 获取第几关的幸运宝箱数据
    public Config.DungeonGuildGuild GetLeveNuggetsBox(int leve)
    {
        // Linear search by box level id. It returns null when the level is absent, and
        // GetLeveNuggetDungeonData relies on that null for the last level's next lookup.
        for (int i = 0; i < _DungeonGuildGuildDataTbl.data.Count; ++i)
        {
            if (_DungeonGuildGuildDataTbl.data[i].id == leve)
            {
                return _DungeonGuildGuildDataTbl.data[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Needs blessingResp to be non-null. It checks whether the id appears in blessed_ids.
    /// </summary>
    public bool IsPlayerBlessed(long playerId)
    {
        return Array.Exists(blessingResp.blessed_ids, (e) => e == playerId);
    }

	/// <summary>
	/// True as soon as any single-state response has been stored; the contents of that response are
	/// not inspected.
	/// </summary>
	public bool IsRedPoint()
    {

        if (mDGSSR !=null)
        {
            return true;
        }
        return false;
    }
	
	///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
	//初始化
    protected override void OnInit()
    {
        //取得配置表里相关的幸运宝箱的数据
        _DungeonGuildDungeonDataTbl = ConfigDataManage.getInstance().DungeonGuildDungeonDataTbl;

        // The config tables are cached once at init. Later lookups read these fields and do not
        // check whether a table failed to load.
        _GuildDungeonDataTbl = ConfigDataManage.getInstance().GuildDungeonDataTbl;

        _GuildShopDataTbl = ConfigDataManage.getInstance().GuildShopDataTbl;
        _BossDungeonDataTbl = ConfigDataManage.getInstance().GuildDungeonDataTbl;

        _GuildTreeWeekRewardTbl = ConfigDataManage.getInstance().DataGuildTreeWeekRewardTbl;
        _GuildTreeTbl = ConfigDataManage.getInstance().DataGuildTreeTbl;
        _GuildTreeLevelTbl = ConfigDataManage.getInstance().DataGuildTreeLevelTbl;
        _GuildTreeFruitNumMaxTbl = ConfigDataManage.getInstance().DataGuildTreeFruitNumMaxTbl;
        _GuildTreeFruitTbl = ConfigDataManage.getInstance().DataGuildTreeFruitTbl;
         
		//取得帮派相关信息
		_guilduptpl = ConfigDataManage.getInstance().GuildUpgradeInfoTbl;
		_guildDoantetpl = ConfigDataManage.getInstance().GuildDonateTbl;
		_guildLogtpl = ConfigDataManage.getInstance().GuildLogConfigTbl;
		_dataGuildPresentTbl = ConfigDataManage.getInstance().DataGuildPresentTbl;
		_dataGuildActivityTbl = ConfigDataManage.getInstance().DataGuildActivityTbl;
		_dataGuildSkillTbl = ConfigDataManage.getInstance().DataGuildSkillTbl;
        guildRedEnvolopeDataTbl = ConfigDataManage.getInstance().DataGuildRedEnvolopeDataTbl;
		// Runs here and again on GET_HERO_INFO. Because it returns early once the list has
		// entries, the second call only adds ids if the first one found none for the player's
		// career.
		_ResetGuildSkillIds();

		_guildManortpl = ConfigDataManage.getInstance().GuildAreaInfoTbl;
		// Each area adds both its attacker and defender boss ids to FlagIDs, repeats included.
		// Only the outdoor scene ids are de-duplicated.
		_guildManortpl.data.ForEach((Config.GuildAreaInfo e) =>
		{
		    FlagIDs.Add(e.attBoss);
		    FlagIDs.Add(e.defBoss);
		    if (!outdoorSceneIdList.Contains(e.outdoorSceneId))
		    {
		        outdoorSceneIdList.Add(e.outdoorSceneId);
		    }
		});
      
        //初始化红点
        _InitRedpoint();
        //接收消息　
        EventManager.instance.AddEventListener(EventManager.instance, "GET_HERO_INFO", EnterGameGetGuildInfo);//避免获得英雄信息之前获取工会信息
		// This listener is bound to this manager as the sender, which matches the
		// GameEventNeedNotify registered further down under the same name.
		EventManager.instance.AddEventListener(this, "UPDATE_PLAYER_INFO", OnUpdatePlayerInfo);
		EventManager.instance.AddEventListener(EventManager.instance, "BACKPACK_UPDATE", _OnBackpackChanged);
		// A separate UPDATE_PLAYER_INFO, sent by PlayerManager, recalculates the level-up and
		// skill red points.
		EventManager.instance.AddEventListener(ManagerTemplate<PlayerManager>.instance, "UPDATE_PLAYER_INFO", _OnPlayerInfoDated);
		EventManager.instance.AddEventListener(ManagerTemplate<PlayerManager>.instance, "UPDATE_PLAYER_INFO_VIP", _OnPlayerInfoVipDated);

		EventManager.instance.AddEventListener(ManagerTemplate<SocialManager>.instance, "GUILD_WISHING_UPDATED", _OnGuildWishUpdated);
      
        // Raw protocol handlers receive params object[]: args[0] is read as the error code where
        // checked, and args[1] as the response. The typed PtAction listeners further down receive
        // the code and the response as separate parameters.
        ProtocolManager.instance.AddProtocolListent((int)NetProtocol.CampMsg.GET_GUILD_MANOR_WAR_RANK_RESP, OnGetManorWarRank);
        ProtocolManager.instance.AddProtocolListent((int)NetProtocol.CampMsg.GET_GUILD_MANOR_WAR_HP_RESP, OnGetManorWarHpUpdate);
        ProtocolManager.instance.AddProtocolListent((int)NetProtocol.CampMsg.GET_GUILD_MANOR_WAR_INFO_RESP, OnGetManorWarInfo);
        ProtocolManager.instance.AddProtocolListent((int)NetProtocol.CampMsg.NTF_GS_MANOR_WAR_PREPARED, OnGetManorWarReady);
        ProtocolManager.instance.AddProtocolListent((int)NetProtocol.CampMsg.GET_GUILD_MANOR_STAGE_RESP, OnGetManorStage);
        // 帮派申请列表
        ProtocolManager.instance.AddProtocolListent((int)NetProtocol.GuildMsg.GET_APPLIED_PLAYER_RESP, OnGetAppliedPlayerComp);
        // 帮派成员列表
        ProtocolManager.instance.AddProtocolListent((int)NetProtocol.GuildMsg.GET_MEMBER_PLAYER_RESP, OnGetMemberPlayerComp);
        //帮派信息
        ProtocolManager.instance.AddProtocolListent((int)NetProtocol.GuildMsg.GET_GUILD_INFO_RESP, OnGetGuildInfo);
        //个人的帮派信息
        ProtocolManager.instance.AddProtocolListent((int)NetProtocol.GuildMsg.GET_MEMBER_INFO_RESP, OnGetMyMemberInfo);
        //拿到个人排行的数据
        ProtocolManager.instance.AddProtocolListent((int)NetProtocol.GuildMsg.GET_GUILD_RANK_RESP, OnGetGuildRankInfo);
      
        //拿到活动次数消息
        ProtocolManager.instance.AddProtocolListent((int)BossMsg.DUNGEON_GUILD_SINGLE_STATE_RESP, OnGuildSingleState);
        //拿到次数奖励道具消息
        ProtocolManager.instance.AddProtocolListent((int)NetProtocol.GuildMsg.DUNGEON_GUILD_GUILD_REWARDS_RESP, GuildRewardResp);
        //领取活动奖励消息
        ProtocolManager.instance.AddProtocolListent((int)NetProtocol.GuildMsg.GET_DUNGEON_GUILD_REWARDS_RESP, DungeonReward);
        //帮派地下城排行消息
        ProtocolManager.instance.AddProtocolListent((int)NetProtocol.GuildMsg.DUNGEON_GUILD_RANKING_LIST_RESP, DungeonRankResp);
        //退出帮派消息
        ProtocolManager.instance.AddProtocolListent((int)NetProtocol.GuildMsg.QUIT_GUILD_RESP, OnQuitResp);
        //获取副本时间信息
        ProtocolManager.instance.AddProtocolListent((int)NetProtocol.DungeonMessage.GS_DUNGEON_GUILD_TIME_RESP, DungeonStateResp);
        //帮派BOSS进入
        ProtocolManager.instance.AddProtocolListent((int)NetProtocol.GuildMsg.DUNGEON_GUILD_HOME_RESP, BossDungeonResp);
        //帮派BOSS倒计时
        ProtocolManager.instance.AddProtocolListent((int)NetProtocol.GuildMsg.GUILD_BOSS_OVER_TIME_RESP, DungeonFinishTimeResp);
        //接收到请求双修的信息
        ProtocolManager.instance.AddProtocolListent((int)NetProtocol.TeamFollowMassage.S_TEAM_INVITE, ShineManager);
        //帮派战积分  
        ProtocolManager.instance.AddProtocolListent((int)NetProtocol.GuildMsg.NTF_APPLY_MANOR_RESULT_STATUS, ShineManager);
        //获取技能祝福信息
        ProtocolManager.instance.AddProtocolListent((int)NetProtocol.BlessingMessage.BLESSING_LIST_RESP, OnGetBlessingList);

        ProtocolManager.instance.AddProtocolListent((int)NetProtocol.GuildMsg.GET_GUILD_TREE_RESP, OnGetTreeInfo);

        ProtocolManager.instance.AddProtocolListent((int)NetProtocol.AdventureMessage.GS_ADVENTURE_QUERY_ALL_RESP, OnGetAdventrueInfo);
        //获取祝福信息
        ProtocolManager.instance.AddProtocolListent((int)NetProtocol.BlessingMessage.BLESSING_GET_RESP, _OnBlesingInfoGet);

        ProtocolManager.instance.AddProtocolListent((int)NetProtocol.GuildMsg.DUNGEON_GUILD_SETTLE_OVER_RESP, _OnGetGuildWarResultResp);
        //历险排行
        ProtocolManager.instance.AddProtocolListent((int)NetProtocol.GuildMsg.GUILD_BOSS_RANKING_LIST_RESP, _OnGuildBossRankInfoUpdated);
        // Storage responses carry an op code that chooses a full load, append, update or delete.
        // See _OnGuildStorageInfoUpdated for how each op is handled.
        ProtocolManager.instance.AddProtocolListent((int)NetProtocol.GuildMsg.GUILD_STORAGE_INFO_RESP, _OnGuildStorageInfoUpdated);
        // 帮派公示板
        ProtocolManager.instance.AddProtocolListent<PtAction<GuildPresentStatusResp>>((int)NetProtocol.GuildMsg.GUILD_Present_Status_Resp, _OnGuildPresentStatusUpdated);
        ProtocolManager.instance.AddProtocolListent<PtAction<GuildPresentInfoResp>>((int)NetProtocol.GuildMsg.GUILD_Present_Info_Resp, _OnGuildPresentInfoUpdated);

        // 帮派技能
        ProtocolManager.instance.AddProtocolListent<PtAction<GuildSkillResp>>((int)NetProtocol.GuildMsg.GUILD_SKILL_RESP, _OnLearntGuildSkillUpdated);
        ProtocolManager.instance.AddProtocolListent<PtAction<GuildLearnSkillResp>>((int)NetProtocol.GuildMsg.GUILD_LEARN_SKILL_RESP, _OnLearnGuildSkillResp);

        // 帮派红包
        ProtocolManager.instance.AddProtocolListent<PtAction<GuildRedEnvolopeInfoResp>>((int)NetProtocol.GuildMsg.GUILD_RED_ENVOLOPE_INFO_RESP, _OnGuildRedEnvolopeRespUpdated);
        ProtocolManager.instance.AddProtocolListent<PtAction<GuildRedEnvolopeGiveResp>>((int)NetProtocol.GuildMsg.GUILD_RED_ENVOLOPE_GIVE_RESP, _OnSendGuildRedEnvolopeResponse);
        ProtocolManager.instance.AddProtocolListent<PtAction<GuildRedEnvolopeGetResp>>((int)NetProtocol.GuildMsg.GUILD_RED_ENVOLOPE_GET_RESP, _OnReadGuildRedEnvolope);

        // 帮派领地
        EventManager.instance.AddEventListener(EventManager.instance, "GET_MANOR_LIST_INFO", ShineManager);
        // A second GET_HERO_INFO listener, alongside EnterGameGetGuildInfo, rebuilds the
        // career-specific skill id list once hero data is known.
        EventManager.instance.AddEventListener(EventManager.instance, "GET_HERO_INFO", _OnGetHeroInfo);

        // Listens for GUILD_CHANGE dispatched with this manager as the sender.
        EventManager.instance.AddEventListener(ManagerTemplate<GuildManager>.instance, "GUILD_CHANGE", OnGuildChange);

        // Registers with PlayerManager a notification named UPDATE_PLAYER_INFO, bound to this
        // manager and the guild_id property. The listener above, which calls OnUpdatePlayerInfo,
        // is keyed to the same sender and name.
        GameEventNeedNotify event_test = new GameEventNeedNotify(this, "UPDATE_PLAYER_INFO");
        event_test.addIntProp(PlayerProperty.IntPropertyUpdateType.guild_id);
        ManagerTemplate<PlayerManager>.instance.addGameEventNotify(event_test);

        // Starts the once-per-second fruit red point refresh. _AddTicker creates a ticker only if
        // none exists yet.
        _AddTicker();
    }

    /// <summary>
    /// Switches the guild function unit's badge node depending on membership. When in a guild, the
    /// node stops controlling itself and refreshes from its state. Otherwise it controls itself and
    /// is cleared to 0.
    /// </summary>
    private void OnGuildChange(params object[] args)
    {
        RedPointNode node = ManagerTemplate<RedPointManager>.instance.getNode("FunctionUnit" + (int)FunctionProperty.FunctionOpenFlag.FUNCTION_OPEN_FLAG_GUILD);
        if (node == null)
        {
            return;
        }

        if (PlayerManager.me.guild_id > 0)
        {
            node.controlMySelf = false;
            node.update();
        }
        else
        {
            node.controlMySelf = true;
            node.SetRedStatus(0);
        }
    }
	
	/// <summary>
	/// Stores the boss rank response only on error code 0, then refreshes the dungeon scene panel
	/// if it is currently open.
	/// </summary>
	private void _OnGuildBossRankInfoUpdated(params object[] args)
	{
		int errCode = (int)args[0];
		if(0 == errCode)
		{
			this.guildDungeonRankResp = args[1] as GuildDungeonRankResp;
			DungeonScenePlane plane = (DungeonScenePlane)ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/Dungeons/DungeonScenePlane");
			if(null != plane)
			{
				plane.SetGuildBossRankInfo();
			}
		}
	}


	/// <summary>
	/// Builds 11 envelopes with ids 0 to 10 sent by the local player. Their config ids cycle 1, 2,
	/// 3, their states cycle 0, 1, 2, and each expires one day after the current server second.
	/// These go through the normal full-refresh handler.
	/// </summary>
	public void ResetGuildRedEnvolopeTest()
	{
		GuildRedEnvolopeInfoResp resp = new GuildRedEnvolopeInfoResp();
		GuildRedEnvolopeInfo[] redEnvolopes = new GuildRedEnvolopeInfo[10 + 1];
		for(int i=0; i<redEnvolopes.Length; i++)
		{
			GuildRedEnvolopeInfo r = new GuildRedEnvolopeInfo();
			r.id = i;
			r.cfg_id = (short)((i % 3) + 1);
			r.greeting = string.Empty;
			r.sender_id = PlayerManager.me.id;
			r.sender_name = "我是小财神";
			r.state = (byte)(i % 3);
			r.time = (int)ManagerTemplate<TimeManager>.instance.CurServerTimeSec();
			r.timeout = ((int)ManagerTemplate<TimeManager>.instance.CurServerTimeSec()) + 1 * 24 * 3600;
			redEnvolopes[i] = r;
		}
		resp.red_envolopes = redEnvolopes;

		_OnGuildRedEnvolopeRespUpdated(0, resp);
	}

	//是否可以学习帮派技能
	public bool CanLearnGuildSkill(Config.GuildSkill skill)
	{
		// Rejects a null config, which is what an unknown or max-level next skill gives. It then
		// requires the guild level and player level to be high enough and checks only the first
		// currency cost, curs[0].
		if(null == skill)
		{
			return false;
		}

		//check guild lv
		if(ManagerTemplate<GuildManager>.instance.GetGuildLevel() < skill.guildLv)
		{
			return false;
		}

		//check player lv
		if(skill.playerLv > PlayerManager.me.lv)
		{
			return false;
		}

		//check currency
		if(ManagerTemplate<PlayerManager>.instance.GetPlayerMoney(skill.curs[0].type) < skill.curs[0].num)
		{
			return false;
		}
		
		return true;
	}

    /// <summary>
    /// Sorts in place with state-0 envelopes first. Within the same state, and between two non-zero
    /// states, newer times come first because the negated times are compared ascending. For
    /// example, states and times (1,50), (0,10), (0,30) sort to (0,30), (0,10), (1,50).
    /// </summary>
    public void SortGuildRedEnvolopes(List<GuildRedEnvolopeInfo> all)
    {
        all.Sort((GuildRedEnvolopeInfo a, GuildRedEnvolopeInfo b) =>
        {
            if (a.state == b.state)
            {
                return (-a.time).CompareTo(-b.time);
            }

            if (0 == a.state)
            {
                return -1;
            }

            if (0 == b.state)
            {
                return 1;
            }

            return (-a.time).CompareTo(-b.time);
        });
    }

	/// <summary>
	/// Removes envelopes whose timeout is at or before the current server second from the stored
	/// list itself, then returns that same list.
	/// </summary>
	public List<GuildRedEnvolopeInfo> FilterGuildRedEnvolopes()
	{
		guildRedEnvolopes.RemoveAll((e) => e.timeout <= ManagerTemplate<TimeManager>.instance.CurServerTimeSec());
		return guildRedEnvolopes;
	}

    // 更新主界面的红包队列
    public void UpdateNewGuildRedEnvolope(GuildRedEnvolopeGetResp resp)
    {
        // Handles the response to opening an envelope. A state of 0 changes nothing. Otherwise the
        // envelope is removed from the main-screen queue, and an event is dispatched only if
        // something was actually removed.
        if (0 == resp.state)
        {
            return;
        }

        if (newGuildRedEnvolopes.RemoveAll((e) => e.id == resp.id) > 0)
        {
            EventManager.instance.DispatchEvent(ManagerTemplate<GuildManager>.instance, "GUILD_NEW_RED_PAPER_UPDATED");
        }
    }

    /// <summary>
    /// Ignores envelopes the local player sent. An unclaimed envelope (state 0) is appended and
    /// always announced, so a repeated id would be queued twice. A claimed one is removed by id and
    /// announced only if it was present.
    /// </summary>
    public void UpdateNewGuildRedEnvolope(GuildRedEnvolopeInfo info)
    {
        if (info.sender_id == PlayerManager.me.id)
        {
            return;
        }

        if (0 != info.state)
        {
            if (newGuildRedEnvolopes.RemoveAll((e) => e.id == info.id) > 0)
            {
                EventManager.instance.DispatchEvent(ManagerTemplate<GuildManager>.instance, "GUILD_NEW_RED_PAPER_UPDATED");
            }
        }
        else
        {
            newGuildRedEnvolopes.Add(info);
            EventManager.instance.DispatchEvent(ManagerTemplate<GuildManager>.instance, "GUILD_NEW_RED_PAPER_UPDATED");
        }
    }

    /// <summary>
    /// Returns the most recently queued envelope without removing it, or null when the queue is
    /// empty.
    /// </summary>
    public GuildRedEnvolopeInfo PeerNewGuildRedEnvolope()
    {
        if (newGuildRedEnvolopes.Count <= 0)
        {
            return null;
        }

        GuildRedEnvolopeInfo info = newGuildRedEnvolopes[newGuildRedEnvolopes.Count - 1];
        return info;
    }

	public GuildRedEnvolopeInfo GetGuildRedEnvolopeInfo(int id)
	{
		return guildRedEnvolopes.Find((GuildRedEnvolopeInfo e)=>e.id == id);
	}

	/// <summary>
	/// Needs guildRedEnvolopeDataTbl to be set. It returns null for an unknown config id.
	/// </summary>
	public GuildRedEnvolopeCfg GetGuildRedEnvolopeConfig(int id)
	{
		return guildRedEnvolopeDataTbl.data.Find((GuildRedEnvolopeCfg e)=>e.id == id);
	}

	/// <summary>
	/// Uses the local player's career. Callers probe level + 1 to see whether a next level exists,
	/// since Find returns null when no row matches.
	/// </summary>
	public GuildSkill GetGuildSkillConfig(int id, int level)
	{
		return GetGuildSkillConfig(id, PlayerManager.me.career, level);
	}

	public GuildSkill GetGuildSkillConfig(int id, int career, int level)
	{
		return dataGuildSkillTbl.data.Find((GuildSkill e) => e.id == id && e.career == career && e.lv == level);
	}

	public DataGuildActivity GetGuildActivityConfig(int id)
	{
		return dataGuildActivityTbl.data.Find((DataGuildActivity e) => e.id == id);
	}

	public List<DataGuildActivity> GetGuildActivities()
	{
		return dataGuildActivityTbl.data;
	}

    /// <summary>
    /// Keeps the activities whose subUrl is null or empty. GetRealAvailableGuildActivies filters
    /// the opposite way, keeping only non-empty subUrl entries.
    /// </summary>
    public List<DataGuildActivity> GetRealGuildActivities()
    {
        return dataGuildActivityTbl.data.FindAll((DataGuildActivity e) =>
        {
            return string.IsNullOrEmpty(e.subUrl);
        });
    }

    /// <summary>
    /// Needs a config row for the id, because the overload below reads its fields without a null
    /// check.
    /// </summary>
    public bool IsGuildActivityAvailable(int id)
    {
        return IsGuildActivityAvailable(GetGuildActivityConfig(id));
    }

    /// <summary>
    /// Available when the guild level is high enough and the row has no function id, or whenever
    /// the player owns the row's function. For example, a row with functionId 0 and needGuildLevel
    /// 5 in a level 3 guild depends only on CheckOwnFunction(0).
    /// </summary>
    public bool IsGuildActivityAvailable(DataGuildActivity act)
    {
        return (act.needGuildLevel <= GetGuildLevel() && act.functionId == 0) || ManagerTemplate<PlayerManager>.instance.CheckOwnFunction(act.functionId);
    }

    public List<DataGuildActivity> GetRealAvailableGuildActivies()
    {
        return dataGuildActivityTbl.data.FindAll((DataGuildActivity e) =>
        {
            return IsGuildActivityAvailable(e) && !string.IsNullOrEmpty(e.subUrl);
        });
    }

	/// <summary>
	/// Appends the entry as the newest, trims the oldest entries beyond the cap, then announces
	/// GUILD_PRESENT_INFO_UPDATED.
	/// </summary>
	public void PushGuildPresent(GuildPresentInfoResp resp)
	{
		guildPresentInfos.Add(resp);
		_AdjustGuildPresent();

		EventManager.instance.DispatchEvent(ManagerTemplate<GuildManager>.instance, "GUILD_PRESENT_INFO_UPDATED");
	}
	
	public void ClearGuildPresent()
	{
		this.guildPresentInfos.Clear();
		
		EventManager.instance.DispatchEvent(ManagerTemplate<GuildManager>.instance, "GUILD_PRESENT_INFO_UPDATED");
	}
	
	/// <summary>
	/// Removes and returns the newest entry, and announces the change only when something was
	/// removed. It returns null on an empty list.
	/// </summary>
	public GuildPresentInfoResp PopGuildPresent()
	{
		if(this.guildPresentInfos.Count > 0)
		{
			GuildPresentInfoResp resp = this.guildPresentInfos[this.guildPresentInfos.Count - 1];
			this.guildPresentInfos.RemoveAt(this.guildPresentInfos.Count - 1);
			
			EventManager.instance.DispatchEvent(ManagerTemplate<GuildManager>.instance, "GUILD_PRESENT_INFO_UPDATED");
			
			return resp;
		}
		return null;
	}
	
	public GuildPresentInfoResp PeepGuildPresent()
	{
		if(this.guildPresentInfos.Count > 0)
		{
			return this.guildPresentInfos[this.guildPresentInfos.Count - 1];
		}
		return null;
	}
	
	/// <summary>
	/// Needs both the present config and guildPresentStatus to be present. For example, an
	/// outWeekNum of 5 with an out_num of 2 leaves 3.
	/// </summary>
	public int GetRestPresentNum()
	{
		return GetGuildPresentConfig().outWeekNum - this.guildPresentStatus.out_num;
	}
	
	/// <summary>
	/// Returns 0 for a skill that is not in the level map. _ResetGuildSkillsProperties treats 0 as
	/// "not learned" and skips it.
	/// </summary>
	public Int16 GetLearntGuildSkillLevel(Int16 id)
	{
		if(guildSkillLevelMap.ContainsKey(id))
		{
			return guildSkillLevelMap[id];
		}
		return 0;
	}
	
	/// <summary>
	/// The FindIndex check keeps ids unique when several levels of one skill share an id. Only rows
	/// for the current career are taken.
	/// </summary>
	void _ResetGuildSkillIds()
	{
		if(this.guildSkillIds.Count > 0)
		{
			return;
		}
		for(int i=0; i<this.dataGuildSkillTbl.data.Count; i++)
		{
			if(this.dataGuildSkillTbl.data[i].career == PlayerManager.me.career && this.guildSkillIds.FindIndex((int e) => e == this.dataGuildSkillTbl.data[i].id) < 0)
            {
                this.guildSkillIds.Add(this.dataGuildSkillTbl.data[i].id);
            }
        }
    }

	// 公示板只保留最新的若干条
	void _AdjustGuildPresent()
	{
		// Drops from the front, which holds the oldest entries, until at most
		// GUILD_PRESENT_MAX_NUM remain. For example, 12 entries lose their first two.
		while(this.guildPresentInfos.Count > GUILD_PRESENT_MAX_NUM)
		{
			this.guildPresentInfos.RemoveAt(0);
		}
	}

    #region 帮派技能CD
    /// <summary>
    /// Walks every effect of every learned skill at its learned level and records cooldown and cost
    /// modifiers per affected skill. When two effects touch the same skill, the later one
    /// overwrites the earlier one's cd values, and its anger values too if it has a use cost. The
    /// caller clears the dictionary first, so entries never carry over from a previous skill list.
    /// </summary>
    void CalculateAllCdAndAnger()
	{
		Config.GuildSkill confSkill = null;
		Config.FuwenCfg confFuwe = null;
		for(int i = 0; i < learntGuildSkills.Count; i++) {
			confSkill = GetGuildSkillConfig(learntGuildSkills[i].id, learntGuildSkills[i].lv);
			if (null != confSkill && confSkill.effects.Count > 0)
            {
				for(int j = 0; j < confSkill.effects.Count; j++) {
					confFuwe = ManagerTemplate<SkillManager>.instance.GetFuwenCfg(confSkill.effects[j].fuwen, confSkill.effects[j].lv);
					// Only rune configs that change cooldown, as a fixed value or a percent, or
					// that have a use cost produce an entry. Configs with neither are skipped.
					if(null != confFuwe && ( confFuwe.cdTime.fixedValue !=0 || confFuwe.cdTime.percent !=0  || confFuwe.useCost.Count > 0)  )
					{
						if(guildSkillCDAnageDict.ContainsKey(confSkill.effects[j].skill) == true )
						{
							guildSkillCDAnageDict[confSkill.effects[j].skill]._cdValue = confFuwe.cdTime.fixedValue;
							guildSkillCDAnageDict[confSkill.effects[j].skill]._cdPresent = confFuwe.cdTime.percent;
							if(confFuwe.useCost .Count >  0 )
							{
								guildSkillCDAnageDict[confSkill.effects[j].skill]._angerValue =confFuwe.useCost[0].value;
								guildSkillCDAnageDict[confSkill.effects[j].skill]._angerPresent = confFuwe.useCost[0].percent;
							}
						}
						else
						{
							GuildSkillCDAnage node = new GuildSkillCDAnage();
							node.skillId = confSkill.effects[j].skill;
							node._cdValue = confFuwe.cdTime.fixedValue;
							node._cdPresent = confFuwe.cdTime.percent;
							if(confFuwe.useCost .Count >  0 )
							{
								node._angerValue =confFuwe.useCost[0].value;
								node._angerPresent = confFuwe.useCost[0].percent;
							}
							guildSkillCDAnageDict.Add(node.skillId,node);
						}
						// Dispatched once for each qualifying effect, so a skill list with several
						// such effects sends several RESET_SKILL_CD events in one pass.
						EventManager.instance.DispatchEvent(EventManager.instance, "RESET_SKILL_CD");
					}
				}
			}
		}
	} 

	/// <summary>
	/// Applied to one newly learned level. These values replace the existing modifiers, as the
	/// full reset does.
	/// </summary>
	void CalculateNewAddSkillCdAndAnger(int guildSkillId,int  guildSkillLv)
	{
		// Unlike the full pass, this dispatches no RESET_SKILL_CD event.
		Config.GuildSkill confSkill = null;
		Config.FuwenCfg confFuwe = null;
		confSkill = GetGuildSkillConfig(guildSkillId, guildSkillLv);
		if (null != confSkill && confSkill.effects.Count > 0)
		{
			for(int j = 0; j < confSkill.effects.Count; j++) {
				confFuwe = ManagerTemplate<SkillManager>.instance.GetFuwenCfg(confSkill.effects[j].fuwen, confSkill.effects[j].lv);
				if(null != confFuwe && ( confFuwe.cdTime.fixedValue !=0 || confFuwe.cdTime.percent !=0  || confFuwe.useCost.Count > 0)  )
				{
					if(guildSkillCDAnageDict.ContainsKey(confSkill.effects[j].skill) == true )
					{
						guildSkillCDAnageDict[confSkill.effects[j].skill]._cdValue = confFuwe.cdTime.fixedValue;
						guildSkillCDAnageDict[confSkill.effects[j].skill]._cdPresent = confFuwe.cdTime.percent;
						if(confFuwe.useCost .Count >  0 )
						{
							guildSkillCDAnageDict[confSkill.effects[j].skill]._angerValue = confFuwe.useCost[0].value;
							guildSkillCDAnageDict[confSkill.effects[j].skill]._angerPresent =  confFuwe.useCost[0].percent;
						}
					}
					else
					{
						GuildSkillCDAnage node = new GuildSkillCDAnage();
						node.skillId = confSkill.effects[j].skill;
						node._cdValue = confFuwe.cdTime.fixedValue;
						node._cdPresent = confFuwe.cdTime.percent;
						if(confFuwe.useCost .Count >  0 )
						{
							// A fresh node starts with zero anger fields, so adding here gives the
							// same result as assigning.
							node._angerValue += confFuwe.useCost[0].value;
							node._angerPresent +=  confFuwe.useCost[0].percent;
						}
						guildSkillCDAnageDict.Add(node.skillId,node);
					}
				}
			}
		}
	}
    #endregion 帮派技能CD


	/// <summary>
	/// Updates the level of an existing entry or appends a new one. It then applies the new level's
	/// modifiers and raises the level map, and that map must be current before
	/// _OnLearnGuildSkillResp recalculates properties.
	/// </summary>
	void _AddLearntGuildSkill(Int16 id, Int16 level)
	{
		int iIdx = -1;
		iIdx = learntGuildSkills.FindIndex((e) => e.id == id);
		if(iIdx >= 0)
		{
			learntGuildSkills[iIdx].lv = level;
		}
		else
		{
			learntGuildSkills.Add(new SkillLv{id = id, lv = level});
		}

		CalculateNewAddSkillCdAndAnger(id, level);
		_AddLearntGuildSkillLevelMap(id, level);
	}
	
	/// <summary>
	/// Keeps the maximum level. For example, if the map holds 3 and 2 arrives, the stored level
	/// stays 3.
	/// </summary>
	void _AddLearntGuildSkillLevelMap(Int16 id, Int16 level)
	{
		if(guildSkillLevelMap.ContainsKey(id))
		{
			if(guildSkillLevelMap[id] < level)
			{
				guildSkillLevelMap[id] = level;
			}
		}
		else
		{
			guildSkillLevelMap.Add(id, level);
		}
	}
	
	/// <summary>
	/// Clears the map and refills it from the server list. Duplicate ids in that list collapse to
	/// their highest level.
	/// </summary>
	void _ResetLearntGuildSkillLevelMap(GuildSkillResp resp)
	{
		guildSkillLevelMap.Clear();
		for(int i=0; i<resp.skills.Length; i++)
		{
			_AddLearntGuildSkillLevelMap(resp.skills[i].id, resp.skills[i].lv);
		}
	}
	
	void _AddLearntGuildSkill(GuildLearnSkillResp resp)
	{
		_AddLearntGuildSkill(resp.id, resp.lv);
	}
	
	/// <summary>
	/// Recomputes both property maps from scratch. For each career skill id with a learned level
	/// above 0, the attributes of that level's config are added together per property type. It
	/// reads the level map, so callers must update that map first.
	/// </summary>
	void _ResetGuildSkillsProperties()
	{
		guildSkillProopertiesMap.Clear();
		guildSkillPerPropertiesMap.Clear();

		Int16 level = 0;
		Config.GuildSkill skill = null;
		for(int i=0; i<this.guildSkillIds.Count; i++)
		{
			level = GetLearntGuildSkillLevel((Int16)this.guildSkillIds[i]);
			if(level <= 0)
			{
				continue;
			}
			skill = GetGuildSkillConfig(this.guildSkillIds[i], level);
			if(null != skill)
			{
				for(int j=0; j<skill.attrs.attr.Count; j++)
				{
					// Values for the same property type from different skills are summed. For
					// example, atk 10 from one skill and atk 15 from another give 25.
					if(guildSkillProopertiesMap.ContainsKey(skill.attrs.attr[j].propertyType))
					{
						guildSkillProopertiesMap[skill.attrs.attr[j].propertyType] += skill.attrs.attr[j].propertyValue;
                    }
                    else
                    {
		                guildSkillProopertiesMap.Add(skill.attrs.attr[j].propertyType, skill.attrs.attr[j].propertyValue);    
                    }
                }

                for(int j=0; j<skill.attrs.perAttr.Count; j++)
				{
					if(guildSkillPerPropertiesMap.ContainsKey(skill.attrs.perAttr[j].propertyType))
					{
						guildSkillPerPropertiesMap[skill.attrs.perAttr[j].propertyType] += skill.attrs.perAttr[j].propertyValue;
                    }
                    else
                    {
		                guildSkillPerPropertiesMap.Add(skill.attrs.perAttr[j].propertyType, skill.attrs.perAttr[j].propertyValue);    
		            }
                }
            }
        }
    }
	
	/// <summary>
	/// When the list is at or above the cap, it is sorted oldest first and rebuilt from the entries
	/// after the oldest, limited to nine, before the new one is appended. For example, 10 envelopes
	/// become nine plus the new one. If a full refresh had left 12, only the nine after the oldest
	/// survive.
	/// </summary>
	void _AddGuildRedEnvolope(GuildRedEnvolopeGiveResp resp)
	{
		if(guildRedEnvolopes.Count >= MAX_GUILD_RED_ENVOLOPE_NUM)
		{
			List<GuildRedEnvolopeInfo> all = guildRedEnvolopes;
			all.Sort((GuildRedEnvolopeInfo a, GuildRedEnvolopeInfo b) => a.time.CompareTo(b.time));
			guildRedEnvolopes = new List<GuildRedEnvolopeInfo>();
			guildRedEnvolopes.AddRange(all.GetRange(1, MAX_GUILD_RED_ENVOLOPE_NUM-1));
        }
        guildRedEnvolopes.Add(resp.red_envolope);
	}
	
	/// <summary>
	/// The badge lights when any stored envelope has state 0, and the envelopes the player sent are
	/// included in that test.
	/// </summary>
	void _UpdateGuildRedPaperRedPoint()
	{
		for(int i=0; i<guildRedEnvolopes.Count; i++)
		{
			if(guildRedEnvolopes[i].state == 0)
			{
				ManagerTemplate<RedPointManager>.instance.updateRedPoint("GUILD_RED_PAPER", true);
				return;
			}
		}
		ManagerTemplate<RedPointManager>.instance.updateRedPoint("GUILD_RED_PAPER", false);
	}

	/// <summary>
	/// On success, replaces the whole list with the server's envelopes. No cap or expiry filter is
	/// applied here.
	/// </summary>
	void _OnGuildRedEnvolopeRespUpdated(int errCode, GuildRedEnvolopeInfoResp resp)
	{
		if(0 == errCode)
		{
			guildRedEnvolopes.Clear();
			guildRedEnvolopes.AddRange(resp.red_envolopes);
			_UpdateGuildRedPaperRedPoint();
        }
    }
	
	/// <summary>
	/// Stores the new envelope and queues it for the main screen if another player sent it. The
	/// badge is recalculated only for another player's unclaimed envelope, but
	/// GUILD_RED_PAPER_UPDATED is dispatched for every successful give.
	/// </summary>
	void _OnSendGuildRedEnvolopeResponse(int errCode, GuildRedEnvolopeGiveResp resp)
	{
		if(0 == errCode)
		{
			_AddGuildRedEnvolope(resp);
			UpdateNewGuildRedEnvolope(resp.red_envolope);

            if (resp.red_envolope.state == 0 && resp.red_envolope.sender_id != PlayerManager.me.id)
            {
                _UpdateGuildRedPaperRedPoint();
            }

			EventManager.instance.DispatchEvent(ManagerTemplate<GuildManager>.instance, "GUILD_RED_PAPER_UPDATED");
		}
	}

    /// <summary>
    /// If the envelope is stored locally and was unclaimed, it is marked state 1 and the badge and
    /// list event are updated.
    /// </summary>
    void _OnReadGuildRedEnvolope(int errCode, GuildRedEnvolopeGetResp resp)
    {
        if (0 == errCode)
        {
            bool update = false;
            GuildRedEnvolopeInfo info = guildRedEnvolopes.Find((GuildRedEnvolopeInfo e) => e.id == resp.id);
            if(null != info && 0 == info.state)
            {
                update = true;
                info.state = 1;
                _UpdateGuildRedPaperRedPoint();
                EventManager.instance.DispatchEvent(ManagerTemplate<GuildManager>.instance, "GUILD_RED_PAPER_UPDATED");
            }

            UpdateNewGuildRedEnvolope(resp);

            // GUILD_RED_ENVOLOPE_GET_RESP goes out only when no local entry changed, for example
            // when the envelope was already claimed or is not in the list. In both cases the
            // main-screen queue has already been updated.
            if (update)
            {
                return;
            }

            EventManager.instance.DispatchEvent(ManagerTemplate<GuildManager>.instance, "GUILD_RED_ENVOLOPE_GET_RESP", resp);
        }
    }
	
	/// <summary>
	/// The order matters: _AddLearntGuildSkill updates the level map that
	/// _ResetGuildSkillsProperties then reads, and the skill red point is then checked against the
	/// new levels.
	/// </summary>
	void _OnLearnGuildSkillResp(int errCode, GuildLearnSkillResp resp)
	{
		if(0 != errCode)
		{
			return;
		}
		_AddLearntGuildSkill(resp);
		_ResetGuildSkillsProperties();
		
        UpdateGuildSkillRedPoint();

		EventManager.instance.DispatchEvent(ManagerTemplate<GuildManager>.instance, "GUILD_LEARN_SKILL_RESPONSED", resp);
    }
	
	/// <summary>
	/// Rebuilds all skill state from the full server list.
	/// </summary>
	void _OnLearntGuildSkillUpdated(int errCode, GuildSkillResp resp)
	{
		if(0 != errCode)
		{
			return;
		}
        learntGuildSkills.Clear();
		learntGuildSkills.AddRange(resp.skills);
        // Clearing the modifier dictionary before recalculating drops modifiers from skills no
        // longer in the list. After that, the level map is rebuilt before the properties, which
        // depend on it.
        guildSkillCDAnageDict.Clear();

        CalculateAllCdAndAnger();
        _ResetLearntGuildSkillLevelMap(resp);
		_ResetGuildSkillsProperties();

        UpdateGuildSkillRedPoint();
    }

	void _OnGuildPresentInfoUpdated(int errCode, GuildPresentInfoResp resp)
	{
		if(0 == errCode)
		{
			PushGuildPresent(resp);
		}
    }
	
	void _OnGuildPresentStatusUpdated(int errCode, GuildPresentStatusResp resp)
	{
		if(0 == errCode)
		{
			this.guildPresentStatus = resp;
			EventManager.instance.DispatchEvent(ManagerTemplate<GuildManager>.instance, "GUILD_PRESENT_STATUS_UPDATED");
		}
	}

	/// <summary>
	/// Only op 1 may create the list. Until a full load arrives, ops 2 to 4 are dropped, which also
	/// keeps the code below from touching a null list.
	/// </summary>
	void _OnGuildStorageInfoUpdated(params object[] args)
	{
		int errCode = (int)args[0];
		if(0 == errCode)
		{
			GuildStorageInfoResp resp = args[1] as GuildStorageInfoResp;

			//not insitail, if not init wait
			if(null == _guildStorageGoods && resp.op != 1)
			{
				return;
			}

			// Op 1 replaces the whole list and recalculates the exchange badge. Op 2 appends new
			// goods and lights the new-goods badge. Op 3 overwrites entries that already exist. Op
			// 4 removes entries. Any other op changes nothing but still sorts and announces.
			switch(resp.op)
			{
			case 1:
				if(null == _guildStorageGoods)
				{
					_guildStorageGoods = new List<GuildStorageGoods>();
				}
				else
                {
                    _guildStorageGoods.Clear();
                }
                _guildStorageGoods.AddRange(resp.goods);
                _UpdateGuildStorageExchangeRedPoint();
				break;
			case 2:
				_guildStorageGoods.AddRange(resp.goods);
                UpdateGuildStorageNewGoodsRedPoint(true);
                break;
			case 3:
				_UpdateGuildStorageGoods(resp.goods);
                break;
			case 4:
				_DeleteGuildStorageGoods(resp.goods);
                break;
            }

            // Every handled op re-sorts the list before GUILD_STORAGE_GOODS_UPDATED is dispatched,
            // so listeners always see the sorted order.
            _SortGuildStorageGoods();
            EventManager.instance.DispatchEvent(ManagerTemplate<GuildManager>.instance, "GUILD_STORAGE_GOODS_UPDATED");
        }
    }

    /// <summary>
    /// The null check makes repeated calls harmless: at most one ticker is registered until
    /// _RemoveTicker clears the field.
    /// </summary>
    void _AddTicker()
    {
        if (null == _ticker)
        {
            _ticker = new GuildTicker();

            PrireLin.ZALMERIOBaseEngine.AddTickObject(_ticker);
        }
    }

    void _RemoveTicker()
    {
        if (null != _ticker)
        {
            PrireLin.ZALMERIOBaseEngine.RemoveTickObject(_ticker);
            _ticker = null;
        }
    }

	/// <summary>
	/// Orders goods by type 1 first, then by higher color, then by higher level, then by lower
	/// config id. Every goods_id must have a config, since the comparer reads cfgA and cfgB without
	/// null checks. For example, two non-type-1 items of color 4 and 3 are placed color 4 first.
	/// </summary>
	void _SortGuildStorageGoods()
	{
		Goodscfg cfgA = null;
		Goodscfg cfgB = null;

		guildStorageGoods.Sort((GuildStorageGoods a, GuildStorageGoods b) => 
		{
			cfgA = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(a.goods.goods_id);
			cfgB = ManagerTemplate<ItemManager>.instance.GetGoodsCfg(b.goods.goods_id);

			//装备优先
			if(cfgA.type != cfgB.type)
			{
				if(1 == cfgA.type)
				{
					return -1;
				}
				if(1 == cfgB.type)
				{
					return 1;
				}
			}
			//品质高的优先
			if(cfgA.color != cfgB.color)
			{
				return (-cfgA.color).CompareTo(-cfgB.color);
			}
			//等级高的优先
			if(cfgA.level != cfgB.level)
			{
				return (-cfgA.level).CompareTo(-cfgB.level);
			}
			//道具ID小的优先
			return cfgA.id.CompareTo(cfgB.id);
		});
	}
	/// <summary>
	/// Matches goods by their instance id (goods.id), not by the config goods_id. Ids that are not
	/// in the list are skipped.
	/// </summary>
	void _DeleteGuildStorageGoods(GuildStorageGoods[] goods)
	{
		GuildStorageGoods data = null;

		for(int i=0; i<goods.Length; i++)
		{
			data = _guildStorageGoods.Find((GuildStorageGoods e) => e.goods.id == goods[i].goods.id);
			if(null == data)
			{
				continue;
			}

			_guildStorageGoods.Remove(data);
		}
	}

	/// <summary>
	/// Replaces matching entries in place by instance id. Unknown ids are ignored rather than
	/// appended, so new goods arrive only through ops 1 and 2.
	/// </summary>
	void _UpdateGuildStorageGoods(GuildStorageGoods[] goods)
	{
		int iIdx = -1;

		for(int i=0; i<goods.Length; i++)
		{
			iIdx = _guildStorageGoods.FindIndex((GuildStorageGoods e) => e.goods.id == goods[i].goods.id);
			if(iIdx < 0)
			{
				continue;
			}

			_guildStorageGoods[iIdx] = goods[i];
		}
	}

	/// <summary>
	/// Registers each badge under a parent key, with the guild function unit at the top. A child's
	/// state can then roll up to its parents' badges.
	/// </summary>
	void _InitRedpoint()
	{        
		//帮派整体
		ManagerTemplate<RedPointManager>.instance.regiestRedPoint("GUILD_SPIRIT_WORLD_CALL", null, "GUILD_SPIRIT_WORLD", false);
		ManagerTemplate<RedPointManager>.instance.regiestRedPoint("GUILD_SPIRIT_WORLD_FIGHT", null, "GUILD_SPIRIT_WORLD", false);
		ManagerTemplate<RedPointManager>.instance.regiestRedPoint("GUILD_SPIRIT_WORLD_CAN_GET_REWARD", null, "GUILD_SPIRIT_WORLD", false);

		ManagerTemplate<RedPointManager>.instance.regiestRedPoint("GUILD_INFO", null, "FunctionUnit" + (int)FunctionProperty.FunctionOpenFlag.FUNCTION_OPEN_FLAG_GUILD, false);
        //帮派信息--升级
        ManagerTemplate<RedPointManager>.instance.regiestRedPoint("GUILD_LEVEL_UP", null, "GUILD_INFO", false);
		//帮派信息--成员管理
		ManagerTemplate<RedPointManager>.instance.regiestRedPoint("GUILD_MEMBER_MANAGE", null, "GUILD_INFO", false);
		//各活动入口
		ManagerTemplate<RedPointManager>.instance.regiestRedPoint("GUILD_ACTIVITY", null, "FunctionUnit" + (int)FunctionProperty.FunctionOpenFlag.FUNCTION_OPEN_FLAG_GUILD, false);
        //帮派活动--捐献
        ManagerTemplate<RedPointManager>.instance.regiestRedPoint("GUILD_DONATE", null, "GUILD_ACTIVITY", false);
        //帮派活动--BOSS
        ManagerTemplate<RedPointManager>.instance.regiestRedPoint("GUILD_GUILDBOSS", null, "GUILD_ACTIVITY", false);
		ManagerTemplate<RedPointManager>.instance.regiestRedPoint("GUILD_SPIRIT_WORLD", null, "GUILD_ACTIVITY", false);
		ManagerTemplate<RedPointManager>.instance.regiestRedPoint("GUILD_FRUITS", null, "GUILD_ACTIVITY", false);
		//帮派活动--入口红点
		ManagerTemplate<RedPointManager>.instance.regiestRedPoint("GUILD_WISH", null, "GUILD_ACTIVITY", false);

        // 帮派红包
        ManagerTemplate<RedPointManager>.instance.regiestRedPoint("GUILD_RED_PAPER", null, "GUILD_ACTIVITY", false);
        // 帮派仓库
        ManagerTemplate<RedPointManager>.instance.regiestRedPoint("GUILD_STORAGE", null, "FunctionUnit" + (int)FunctionProperty.FunctionOpenFlag.FUNCTION_OPEN_FLAG_GUILD, false);
        ManagerTemplate<RedPointManager>.instance.regiestRedPoint("GUILD_STORAGE_EXCHANGE", null, "GUILD_STORAGE", false);
        ManagerTemplate<RedPointManager>.instance.regiestRedPoint("GUILD_STORAGE_NEW_GOODS_ADDED", null, "GUILD_STORAGE", false);
        // 帮派技能
        ManagerTemplate<RedPointManager>.instance.regiestRedPoint("GUILD_LEARN_SKILL", null, "FunctionUnit" + (int)FunctionProperty.FunctionOpenFlag.FUNCTION_OPEN_FLAG_GUILD, false);

        ManagerTemplate<RedPointManager>.instance.regiestRedPoint("ROLE_Fruit", null, "FunctionUnit" + (int)FunctionProperty.FunctionOpenFlag.FUNCTION_OPEN_FLAG_GUILD, false);

        // Runs once after registration. guildInfo is normally still null at this point, so the
        // wish badge starts disabled and off.
        _OnGuildWishUpdated();
    }

	//个人物品有变化，判断当前帮派等级最多可升级几级，看玩家这些物品够升哪几级
	void _OnPlayerInfoDated(params object[] args)
	{
		// Player data changes can affect both guild level-up affordability and skill currency
		// checks, so both badges are recalculated.
		_UpdateGuildLevelUpRedPoint();
        UpdateGuildSkillRedPoint();
	}

	void _OnPlayerInfoVipDated(params object[] args)
	{
		UpdateShineFor_Nuggest();
	}
	
	/// <summary>
	/// Backpack changes affect item counts, which feed both the fruit-tree badge and the level-up
	/// check.
	/// </summary>
	void _OnBackpackChanged(params object[] args)
	{
        UpdateShineForTreeCalculate();
        _UpdateGuildLevelUpRedPoint();
    }
	
	void _OnBlesingInfoGet(params object[] args)
	{
		int errCode = (int)args[0];
		if(0 == errCode)
		{
			this.blessingResp = args[1] as NetProtocol.BlessingResp;
			EventManager.instance.DispatchEvent(ManagerTemplate<GuildManager>.instance, "GUILD_BLESSING_INFO_UPDATED");
		}
	}

	/// <summary>
	/// Stores the response without checking an error code, then refreshes the three spirit-world
	/// badges.
	/// </summary>
	void OnGetAdventrueInfo(params object[] args)
	{
		adventureResp = args[1] as NetProtocol.AdventureQueryAllResp;

		_UpdateGuildSpiritWorldRedPoint();

		EventManager.instance.DispatchEvent(ManagerTemplate<GuildManager>.instance, "UPDATE_ADVENTURE_PANEL");
	}

	// 根据ID获取boss信息
	public AdventureInfo GetAdventureInfo(long pId)
	{
		// Returns the first adventure owned by the given player id, or null when none exists or
		// when no response has arrived yet.
		if (adventureResp != null)
			return ArrayUtils.Find(ref adventureResp.adventure_list, (AdventureInfo e) => { return e.player_info.id == pId; });

		return null;
	}

	public AdventureInfo[] GetOtherAdventureInfo()
	{
		if (adventureResp != null)
			return ArrayUtils.FindAll(ref adventureResp.adventure_list, (AdventureInfo e) => { return e.player_info.id != PlayerManager.me.id; });
		return null;
	}

	/// <summary>
	/// Returns whether the adventure id is in challenged_ids, and false before any response
	/// arrives.
	/// </summary>
	public bool IsEnterAdventure(long id)
	{
		bool bIsEnter = false;
		if(null == this.adventureResp)
		{
			return bIsEnter;
		}

		for(int i=0; i<this.adventureResp.challenged_ids.Length; i++)
		{
			if(this.adventureResp.challenged_ids[i]==id)
			{
				bIsEnter = true;
			}
		}
		return bIsEnter;
	}

	/// <summary>
	/// Stores the tree response without checking an error code, recomputes the fruit badge, then
	/// announces the update.
	/// </summary>
	void OnGetTreeInfo(params object[] args)
	{
		guildTreeInfo = args[1] as NetProtocol.GuildTreeInfoResp;
        UpdateShineForTreeCalculate();
        EventManager.instance.DispatchEvent(ManagerTemplate<GuildManager>.instance, "UPDATE_GUILD_TREEE");
    }

    /// <summary>
    /// info.time is in seconds while CurServerTime is compared in milliseconds. For example, a time
    /// of 1,000 becomes ready at 1,000,000.
    /// </summary>
    bool CanGetFruit(GuildTreeFruitsInfo info)
    {
        return ManagerTemplate<TimeManager>.instance.CurServerTime() >= info.time*1000;
    }

	/// <summary>
	/// The badge is off without tree data, on as soon as any fruit is ripe, and otherwise shows a
	/// count. GuildTicker calls this about once a second, and backpack and tree updates call it
	/// too.
	/// </summary>
	public void UpdateShineForTreeCalculate()
    {
		RedPointManager mgr = ManagerTemplate<RedPointManager>.instance;
		//如果有可领取的 果实 需要点亮
		if (guildTreeInfo == null)
		{
			mgr.updateRedPoint("GUILD_FRUITS", false);
			return;
		}
		//已成熟的果实点亮
		if (guildTreeInfo != null && guildTreeInfo.info.fruits != null)
        {
			for (int i = 0; i < guildTreeInfo.info.fruits.Length; i++)
            {
				if (CanGetFruit(guildTreeInfo.info.fruits[i]))
                {
					mgr.updateRedPoint("GUILD_FRUITS", true);
					return;
				}
			}
		}
		// When no fruit is ripe, the badge count is the smaller of the remaining goods-cost uses
		// and the total backpack count of every cost item for the current tree level. For example,
		// 2 remaining uses and 5 items give 2.
		List<GuildTreeLevelCfg> cPosistions = GetGuildTreeLevelByTreeLv(guildTreeInfo.info.level, ConfigGroup.GUILD_TREE_COST_TYPE_GOODS);
		int goodsCount = 0;
		ListUtils.ForEach(ref cPosistions, item => goodsCount += ManagerTemplate<ItemManager>.instance.SpecifyItemCount(item.costId));

		//按照果实次数和道具数量、最小量决定红点
		mgr.updateRedPoint("GUILD_FRUITS", Mathf.Min(guildTreeInfo.info.goods_surplus_times, goodsCount));
	}

	public List<GuildTreeLevelCfg> GetGuildTreeLevelByTreeLv(int lv, int costType)
	{
		List<GuildTreeLevelCfg> Cfgs = _GuildTreeLevelTbl.data.FindAll((GuildTreeLevelCfg e) => e.level == lv && e.costType == costType);
		return Cfgs;
	}
	/// <summary>
	/// Searches the same table as GetGuildDungeon and returns the first row whose id matches, or
	/// null.
	/// </summary>
	public GuildDungeon GetBossDungeonCfgById(int cfgId)
	{
		List<GuildDungeon> datas = _BossDungeonDataTbl.data;
		foreach (GuildDungeon a in datas)
		{
			if (cfgId == a.id)
			{
				return a;
			}
		}
		return null;
	}

	private void DungeonFinishTimeResp(params object[] args)
	{
		this.finishTimeResp = args[1] as NetProtocol.GuildDungeonFinishTimeResp;
		GuildView g = ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/Guild/GuildPanel") as GuildView;
		if (g != null)
			g.UpdatePart<GuildBossView>();
	}

	private void OnGetBlessingList(params object[] args)
	{
		blessingListResp = args[1] as NetProtocol.BlessingListResp;
		EventManager.instance.DispatchEvent(ManagerTemplate<GuildManager>.instance, "GUILD_REFRESH_BLESS_LIST");
	}

	private void BossDungeonResp(params object[] args)
	{
		this.bossDungeonResp = args[1] as NetProtocol.GuildDungeonResp;
		// Sorting before the panel refresh and the badge update means both see the comparer's
		// order.
		Array.Sort(bossDungeonResp.boss_list, new GuildDungeonProgressSortComparer());
		GuildView g = ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/Guild/GuildPanel") as GuildView;
		if (g != null)
		{
			g.UpdatePart<GuildBossView>();
		}
		UpdateShineFor_GuildBOSS();
		EventManager.instance.DispatchEvent(ManagerTemplate<GuildManager>.instance, "GUILD_DUNGEON_PROGRESS_UPDATED");
	}
    /// <summary>
    /// Scans the bosses in order and stops at the first one worth a badge. The badge count is
    /// therefore only 0 or 1, and it is left unchanged when no response is stored.
    /// </summary>
    public void UpdateShineFor_GuildBOSS()
	{
        if (bossDungeonResp != null)
        {
            int show = 0;

            for (int i = 0; i < bossDungeonResp.boss_list.Length; i++)
            {
                bool canEnter = bossDungeonResp.boss_list[i].enter_times < bossDungeonResp.boss_list[i].total_times;
                canEnter = canEnter && bossDungeonResp.boss_list[i].is_open > 0;

                // A boss qualifies if it still has entries left and is open, or if it is finished
                // with fewer than two rewards claimed. It also needs a config whose
                // finishRewardsNeedLv the player has reached.
                if (canEnter || ((bossDungeonResp.boss_list[i].is_finish == 1) && (bossDungeonResp.boss_list[i].is_rewarded.Length < 2)))
                {
                    Config.GuildDungeon cfgData = GetBossDungeonCfgById(bossDungeonResp.boss_list[i].cfg_id);
                    if (cfgData != null && cfgData.finishRewardsNeedLv <= PlayerManager.me.lv)
                    {
                        // When exactly one reward is claimed and it is not the rank reward (2),
                        // the badge needs a rank band for the player. In every other qualifying
                        // case it lights directly.
                        if (bossDungeonResp.boss_list[i].is_rewarded.Length == 1 && bossDungeonResp.boss_list[i].is_rewarded[0] != 2)
                        {
                            if (GetMyRewardsRank(cfgData, bossDungeonResp.boss_list[i]) != 0)
                            {
                                show++;
                                break;
                            }
                        }
                        else
                        {
                            show++;
                            break;
                        }
                    }
                }             
            }
            ManagerTemplate<RedPointManager>.instance.updateRedPoint("GUILD_GUILDBOSS", show);
        }
	}

	private void DungeonStateResp(params object[] args)
	{
		this.mGDSR = args[1] as NetProtocol.GuildDungeonStateResp;
	}
	/// <summary>
	/// Sets the guild function unit node with a value of 0 or 1. The value is 1 only when boss home
	/// 9 is open and the stored dungeon state is anything other than 2.
	/// </summary>
	public void mShineHall()
    {
		if (ManagerTemplate<DungeonsManager>.instance.IsOpenBossHome(9))
        {
            if (ManagerTemplate<GuildManager>.instance.mGDSR!=null  && ManagerTemplate<GuildManager>.instance.mGDSR.state == 2)
            {
                RedPointEventData eventData = new RedPointEventData(RedPointEventData.FuncType.FET_GUILD, 0);
                ManagerTemplate<RedPointManager>.instance.updateFuncUnitNode((int)eventData._FunctionType, eventData.nData, true);
            }
            else
            {
                RedPointEventData eventData = new RedPointEventData(RedPointEventData.FuncType.FET_GUILD, 1);
                ManagerTemplate<RedPointManager>.instance.updateFuncUnitNode((int)eventData._FunctionType, eventData.nData, true);
            }
        }
        else
        {
            RedPointEventData eventData = new RedPointEventData(RedPointEventData.FuncType.FET_GUILD, 0);
            ManagerTemplate<RedPointManager>.instance.updateFuncUnitNode((int)eventData._FunctionType, eventData.nData, true);
        }
	}

	/// <summary>
	/// Ignored until the area function is unlocked. Otherwise it shows a confirm tip whose OK
	/// button tries to enter the manor war.
	/// </summary>
	private void OnGetManorWarReady(params object[] args)
	{
        if (!ManagerTemplate<PlayerManager>.instance.CheckOwnFunction((int)FunctionProperty.FunctionOpenFlag.FUNCTION_OPEN_FLAG_AREA))
        {//避免玩家为开启领地功能之前收到消息
            return;
        }
		GameObject tipPanel = ManagerTemplate<UIManager>.instance.ShowUIPanel(ResConfig.COMMON_TIP_PANEL, true, string.Empty, 0, null, 100, true);
		TipPanel panel = tipPanel.GetComponent<TipPanel>();
		panel.SetTips(ColorConst.colorStringA + "领地战已开启，是否参与？");
        panel.OnClickedOK = OnClickedJoinManorWar;
	}

    /// <summary>
    /// The function check is repeated here because the unlock state may change between the prompt
    /// and the click.
    /// </summary>
    void OnClickedJoinManorWar()
    {
        ManagerTemplate<UIManager>.instance.CloseUIPanel(ResConfig.COMMON_TIP_PANEL, true);

        if (ManagerTemplate<PlayerManager>.instance.CheckOwnFunction((int)FunctionProperty.FunctionOpenFlag.FUNCTION_OPEN_FLAG_AREA))
        {
            ProtocolManager.instance.SendMessage((int)NetProtocol.CampMsg.ENTER_MANOR_WAR_REQ, null);
        }
        else
        {
            TipsManager.ShowTip("活动未开启");
        }
    }

	/// <summary>
	/// GUILD_QUIT_HINT is sent before the result is checked, so it goes out even when quitting
	/// fails.
	/// </summary>
	private void OnQuitResp(params object[] args)
	{
		PureMVC.Patterns.Facade.Instance.SendNotification("GUILD_QUIT_HINT");
		NetProtocol.GuildQuitResp resp = args[1] as NetProtocol.GuildQuitResp;
		if (resp.result == 0)
		{
			// The guild info without a guild comes after guildInfo is cleared here, so the quit tip
			// is shown here.
			TipsManager.ShowOTTip("quit_guild_suc");
			// Clearing guildInfo here also means a later guild info response with id 0 will not
			// show the quit tip a second time.
			this.guildInfo = null;
			this.memberInfo = null;
            bossDungeonResp = null;
			finishTimeResp = null;
            FlagIDs.Clear();
            appliedPlayerList.Clear();
            appliedPlayerDict.Clear();
            memberDict.Clear();
            //帮派副本
            ManagerTemplate<RedPointManager>.instance.updateRedPoint("GUILD_GUILDBOSS", 0);
			ManagerTemplate<RedPointManager>.instance.updateRedPoint("GUILD_NUGGEST", 0);
            ManagerTemplate<RedPointManager>.instance.updateRedPoint("GUILD_DONATE",0);
            ManagerTemplate<RedPointManager>.instance.updateRedPoint("GUILD_LEVEL_UP", 0);
			ManagerTemplate<RedPointManager>.instance.updateRedPoint("GUILD_MEMBER_MANAGE", 0);
			ManagerTemplate<RedPointManager>.instance.updateRedPoint("GUILD_STORAGE_EXCHANGE", 0);
			ManagerTemplate<RedPointManager>.instance.updateRedPoint("GUILD_STORAGE_NEW_GOODS_ADDED", 0);
			ManagerTemplate<RedPointManager>.instance.updateRedPoint("GUILD_STORAGE",0);
            ManagerTemplate<RedPointManager>.instance.updateRedPoint("GUILD_LEARN_SKILL", 0);

			ManagerTemplate<MallManager>.instance.UpdateShopRedPoint();


			PureMVC.Patterns.Facade.Instance.SendNotification("GUILD_QUIT");
            ClearGuildPresent();

            // The event for each list is dispatched only if that list held something before
            // clearing.
            bool needDispatchEvent = guildRedEnvolopes.Count > 0;
            guildRedEnvolopes.Clear();
            if (needDispatchEvent)
            {
                EventManager.instance.DispatchEvent(ManagerTemplate<GuildManager>.instance, "GUILD_RED_PAPER_UPDATED");
            }

            needDispatchEvent = newGuildRedEnvolopes.Count > 0;
            newGuildRedEnvolopes.Clear();
            if (needDispatchEvent)
            {
                EventManager.instance.DispatchEvent(ManagerTemplate<GuildManager>.instance, "GUILD_NEW_RED_PAPER_UPDATED");
            }
        }
	}
	
	/// <summary>
	/// The panel is refreshed only if it is currently open, and the cast assumes the registered
	/// panel is a GuildPaiHangPanel.
	/// </summary>
	private void DungeonRankResp(params object[] args)
	{
		isGuildDungeonRankChanged = true;

		this.mGuildDungeonRankResp = args[1] as NetProtocol.GuildDungeonRankResp;
        GuildPaiHangPanel p = (GuildPaiHangPanel)ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/Guild/Page/Dungeon/GuildDungeonPanel");
        if (p)
            p.UpdateRank();
	}

	private void DungeonReward(params object[] args)
	{
		this.mGDRR = args[1] as NetProtocol.GuildDungeonRewardResp;
        GuildPaiHangPanel p = (GuildPaiHangPanel)ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/Guild/Page/Dungeon/GuildDungeonPanel");
        if (p)
            p.UpDatePlane();
	}

	/// <summary>
	/// Needs mGDRR to have arrived. It returns the local player's reward entry, or null when there
	/// is none.
	/// </summary>
	public GuildDungeonPlayerReward GetMyReward()
	{
        for (int i = 0; i < mGDRR.player_reward.Length; i++)
        {
            if (mGDRR.player_reward[i].player_id == PlayerManager.me.id)
            {
                return mGDRR.player_reward[i];
            }
        }
		return null;
	}
	
	/// <summary>
	/// The badge is on only when the guide function UI is open and NuggetsPanel reports fewer
	/// current challenges than its maximum.
	/// </summary>
	public void UpdateShineFor_Nuggest()
	{
		bool canChall = false;
		if (ManagerTemplate<PlayerManager>.instance.isOpenUI((int)FunctionProperty.FunctionOpenFlag.FUNCTION_OPEN_FLAG_GUIDE))
		{//开启了引导副本

            if (NuggetsPanel.GetChallengeCurTimes() < NuggetsPanel.GetChallengeMaxTimes())
            {
                canChall = true;
            }
		}
        else
        {
            canChall = false;
        }
        ManagerTemplate<RedPointManager>.instance.updateRedPoint("GUILD_NUGGEST", canChall);
    }

    /// <summary>
    /// For each career skill id, the next level to learn is 1 if the skill is unlearned, or the
    /// learned level plus 1. The badge lights at the first one that CanLearnGuildSkill accepts. A
    /// max-level skill has no next config, so it never qualifies.
    /// </summary>
    public void UpdateGuildSkillRedPoint()
    {
        if (null == guildInfo || guildInfo.id == 0)
        {
            ManagerTemplate<RedPointManager>.instance.updateRedPoint("GUILD_LEARN_SKILL", false);
            return;
        }

        SkillLv skillLv = null;
        int nextLv = 0;
        GuildSkill nextSkill = null;
        for (int i = 0; i < guildSkillIds.Count; i++)
        {
            skillLv = this.learntGuildSkills.Find((SkillLv e) => e.id == this.guildSkillIds[i]);
            if (null == skillLv)
            {
                nextLv = 1;
            }
            else
            {
                nextLv = skillLv.lv + 1;
            }

            nextSkill = GetGuildSkillConfig(guildSkillIds[i], nextLv);
            if (CanLearnGuildSkill(nextSkill))
            {
                ManagerTemplate<RedPointManager>.instance.updateRedPoint("GUILD_LEARN_SKILL", true);
                return;
            }
        }
        ManagerTemplate<RedPointManager>.instance.updateRedPoint("GUILD_LEARN_SKILL", false);
    }
    /// <summary>
    /// Stores the single-state response, which is what makes IsRedPoint true, and refreshes the
    /// nugget badge. The event that follows passes mGDGRR.
    /// </summary>
    private void OnGuildSingleState(params object[] args)
    {
        mDGSSR = args[1] as DungeonGuildSingleStateResp;
        UpdateShineFor_Nuggest();
		EventManager.instance.DispatchEvent(EventManager.instance, "GUILD_NUGGETS_UPDATED", mGDGRR);
    }
    private void GuildRewardResp(params object[] args)
    {
        mGDGRR = args[1] as GuildDungeonGuildRewardResp;
        UpdateShineFor_Nuggest();
		EventManager.instance.DispatchEvent(EventManager.instance, "GUILD_NUGGETS_UPDATED", mGDGRR);
    }

	/// <summary>
	/// Unsubscribes handlers by the same sender, name and callback that OnInit used.
	/// </summary>
	protected override void OnDispose()
    {
		EventManager.instance.RemoveEventListener(EventManager.instance, "GET_HERO_INFO", EnterGameGetGuildInfo);
		EventManager.instance.RemoveEventListener(ManagerTemplate<GuildManager>.instance, "GUILD_CHANGE", OnGuildChange);

		EventManager.instance.RemoveEventListener(this, "UPDATE_PLAYER_INFO", OnUpdatePlayerInfo);

		EventManager.instance.RemoveEventListener(ManagerTemplate<PlayerManager>.instance, "UPDATE_PLAYER_INFO", _OnPlayerInfoDated);

		EventManager.instance.RemoveEventListener(ManagerTemplate<SocialManager>.instance, "GUILD_WISHING_UPDATED", _OnGuildWishUpdated);
		
		ProtocolManager.instance.RemoveProtocolListent((int)NetProtocol.CampMsg.GET_GUILD_MANOR_WAR_RANK_RESP, OnGetManorWarRank);
        ProtocolManager.instance.RemoveProtocolListent((int)NetProtocol.CampMsg.GET_GUILD_MANOR_WAR_HP_RESP, OnGetManorWarHpUpdate);
        ProtocolManager.instance.RemoveProtocolListent((int)NetProtocol.CampMsg.GET_GUILD_MANOR_WAR_INFO_RESP, OnGetManorWarInfo);
        ProtocolManager.instance.RemoveProtocolListent((int)NetProtocol.CampMsg.GET_GUILD_MANOR_STAGE_RESP, OnGetManorStage);
        ProtocolManager.instance.RemoveProtocolListent((int)NetProtocol.GuildMsg.GET_APPLIED_PLAYER_RESP, OnGetAppliedPlayerComp);
        ProtocolManager.instance.RemoveProtocolListent((int)NetProtocol.GuildMsg.GET_MEMBER_PLAYER_RESP, OnGetMemberPlayerComp);
        ProtocolManager.instance.RemoveProtocolListent((int)NetProtocol.GuildMsg.GET_GUILD_INFO_RESP, OnGetGuildInfo);
        ProtocolManager.instance.RemoveProtocolListent((int)NetProtocol.GuildMsg.GET_MEMBER_INFO_RESP, OnGetMyMemberInfo);
        ProtocolManager.instance.RemoveProtocolListent((int)NetProtocol.GuildMsg.GET_GUILD_RANK_RESP, OnGetGuildRankInfo);
        ProtocolManager.instance.RemoveProtocolListent((int)BossMsg.DUNGEON_GUILD_SINGLE_STATE_RESP, OnGuildSingleState);
        ProtocolManager.instance.RemoveProtocolListent((int)NetProtocol.GuildMsg.DUNGEON_GUILD_GUILD_REWARDS_RESP, GuildRewardResp);
        ProtocolManager.instance.RemoveProtocolListent((int)NetProtocol.GuildMsg.GET_DUNGEON_GUILD_REWARDS_RESP, DungeonReward);
        ProtocolManager.instance.RemoveProtocolListent((int)NetProtocol.GuildMsg.DUNGEON_GUILD_RANKING_LIST_RESP, DungeonRankResp);
        ProtocolManager.instance.RemoveProtocolListent((int)NetProtocol.GuildMsg.QUIT_GUILD_RESP, OnQuitResp);
		ProtocolManager.instance.RemoveProtocolListent((int)NetProtocol.DungeonMessage.GS_DUNGEON_GUILD_TIME_RESP, DungeonStateResp);
        ProtocolManager.instance.RemoveProtocolListent((int)NetProtocol.GuildMsg.DUNGEON_GUILD_HOME_RESP, BossDungeonResp);
        ProtocolManager.instance.RemoveProtocolListent((int)NetProtocol.GuildMsg.GUILD_BOSS_OVER_TIME_RESP, DungeonFinishTimeResp);
		ProtocolManager.instance.RemoveProtocolListent((int)NetProtocol.TeamFollowMassage.S_TEAM_INVITE, ShineManager);
        ProtocolManager.instance.RemoveProtocolListent((int)NetProtocol.GuildMsg.NTF_APPLY_MANOR_RESULT_STATUS, ShineManager);
        ProtocolManager.instance.RemoveProtocolListent((int)NetProtocol.BlessingMessage.BLESSING_LIST_RESP, OnGetBlessingList);
		ProtocolManager.instance.RemoveProtocolListent((int)NetProtocol.GuildMsg.GET_GUILD_TREE_RESP, OnGetTreeInfo);
		ProtocolManager.instance.RemoveProtocolListent((int)NetProtocol.AdventureMessage.GS_ADVENTURE_QUERY_ALL_RESP, OnGetAdventrueInfo);
		ProtocolManager.instance.RemoveProtocolListent((int)NetProtocol.GuildMsg.DUNGEON_GUILD_SETTLE_OVER_RESP, _OnGetGuildWarResultResp);


		EventManager.instance.RemoveEventListener(EventManager.instance, "GET_MANOR_LIST_INFO", ShineManager);
		ProtocolManager.instance.RemoveProtocolListent((int)NetProtocol.GuildMsg.GUILD_STORAGE_INFO_RESP, _OnGuildStorageInfoUpdated);
        ProtocolManager.instance.RemoveProtocolListent<PtAction<GuildPresentStatusResp>>((int)NetProtocol.GuildMsg.GUILD_Present_Status_Resp, _OnGuildPresentStatusUpdated);
        ProtocolManager.instance.RemoveProtocolListent<PtAction<GuildPresentInfoResp>>((int)NetProtocol.GuildMsg.GUILD_Present_Info_Resp, _OnGuildPresentInfoUpdated);
        ProtocolManager.instance.RemoveProtocolListent<PtAction<GuildSkillResp>>((int)NetProtocol.GuildMsg.GUILD_SKILL_RESP, _OnLearntGuildSkillUpdated);
        ProtocolManager.instance.RemoveProtocolListent<PtAction<GuildLearnSkillResp>>((int)NetProtocol.GuildMsg.GUILD_LEARN_SKILL_RESP, _OnLearnGuildSkillResp);
        ProtocolManager.instance.RemoveProtocolListent<PtAction<GuildRedEnvolopeInfoResp>>((int)NetProtocol.GuildMsg.GUILD_RED_ENVOLOPE_INFO_RESP, _OnGuildRedEnvolopeRespUpdated);
        ProtocolManager.instance.RemoveProtocolListent<PtAction<GuildRedEnvolopeGiveResp>>((int)NetProtocol.GuildMsg.GUILD_RED_ENVOLOPE_GIVE_RESP, _OnSendGuildRedEnvolopeResponse);
        ProtocolManager.instance.RemoveProtocolListent<PtAction<GuildRedEnvolopeGetResp>>((int)NetProtocol.GuildMsg.GUILD_RED_ENVOLOPE_GET_RESP, _OnReadGuildRedEnvolope);
        EventManager.instance.RemoveEventListener(EventManager.instance, "GET_HERO_INFO", _OnGetHeroInfo);

    }
	
	/// <summary>
	/// Opens the area fight panel if it is not already showing, then passes it the response if the
	/// instance exists afterward.
	/// </summary>
	private void OnGetManorWarInfo(params object[] args)
	{
        guildWarFightInfoResp = args[1] as NetProtocol.GuildWarFightInfoResp;
        if (AreaFightInfoView.Instance() == null)
        {
            ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Guild/AreaFightInfoView", true, string.Empty, 0, null, 100, false);
        }

        if (AreaFightInfoView.Instance() != null)
        {
            AreaFightInfoView.Instance().RefreshGuildWarFightInfoResp(guildWarFightInfoResp);
        }
	}

    public NetProtocol.GuildBossHpResp CurManorWarHpInfo;
    /// <summary>
    /// Keeps the latest boss HP response and forwards it to the area fight view through an event.
    /// </summary>
    private void OnGetManorWarHpUpdate(params object[] args)
    {
        CurManorWarHpInfo = args[1] as NetProtocol.GuildBossHpResp;
        // 更新战斗界面的血量
        EventManager.instance.DispatchEvent(EventManager.instance, "UPDATE_AREA_FIGHT_BLOOD_VIEW", CurManorWarHpInfo);
    }
	
	private void OnGetManorWarRank(params object[] args)
	{
        var resp = args[1] as NetProtocol.GuildWarRankResp;
        // 更新战斗界面的数据
        EventManager.instance.DispatchEvent(EventManager.instance, "UPDATE_AREA_FIGHT_RANK_VIEW", resp);
	}
	
    public bool canShowManorRedPoint;
    public bool isOpendManorRedPoint;
	/// <summary>
	/// Each stage message resets isOpendManorRedPoint, so badges that were dismissed can show
	/// again.
	/// </summary>
	private void OnGetManorStage(params object[] args)
	{
		var resp = args[1] as NetProtocol.GuildManorStageResp;
		manorStageInfo = resp;
        isOpendManorRedPoint = false;
		EventManager.instance.DispatchEvent(EventManager.instance, "GET_GUILD_MANOR_STAGE_COMP");
        RedPointEventData eventData = null;
        // The area function unit gets 1 during the sign-up stage or when a stored manor info has a
        // positive price, and 0 otherwise. The same two conditions feed IsShowManorRedPoint.
        if (manorStageInfo.stage == (byte)ManorStage.ManorStageSignUp || (null != mGMIR && mGMIR.price > 0))
        {
            eventData = new RedPointEventData(RedPointEventData.FuncType.FET_AREA, 1);
        }
        else
        {
            eventData = new RedPointEventData(RedPointEventData.FuncType.FET_AREA, 0);
        }
        ManagerTemplate<RedPointManager>.instance.updateFuncUnitNode((int)eventData._FunctionType, eventData.nData, true);
		ShineManager();
	}

	/// <summary>
	/// Also used directly as a raw protocol and event handler; its args are ignored. The manor
	/// badge shows when IsShowManorRedPoint is true, or when a manor is owned and not yet opened.
	/// </summary>
	public void ShineManager(params object[] args)
	{
		ManagerTemplate<RedPointManager>.instance.updateRedPoint("CAMPWAR_GONGCHENG", IsShowCampWarRedPoint());
        canShowManorRedPoint = IsShowManorRedPoint();
        ManagerTemplate<RedPointManager>.instance.updateRedPoint("CAMPWAR_MANOR", canShowManorRedPoint || (myGuildOwndManor!=null && !isOpendManorRedPoint));
	}
	
	public bool IsShowCampWarRedPoint()
	{
		bool finalIsShow = false;
		if (ManagerTemplate<CampWarManager>.instance.stageResp != null)
		{
			finalIsShow = ManagerTemplate<CampWarManager>.instance.stageResp.can_reward == 1
				|| ManagerTemplate<CampWarManager>.instance.stageResp.stage == (byte)CampWarManager.CampWarStage.Apply
			    || ManagerTemplate<CampWarManager>.instance.stageResp.stage == (byte)CampWarManager.CampWarStage.Ready;
		}
		return finalIsShow;
	}

    /// <summary>
    /// True during sign-up or fight, or when a stored manor info has a positive price, and in every
    /// case only while isOpendManorRedPoint is false.
    /// </summary>
    public bool IsShowManorRedPoint()
    {
        bool finalIsShow = false;

        if (manorStageInfo != null)
        {
            finalIsShow = manorStageInfo.stage == (byte)ManorStage.ManorStageSignUp
                || manorStageInfo.stage == (byte)ManorStage.ManorStageFight;
        }

        if (!finalIsShow && mGMIR!=null && mGMIR.price > 0) finalIsShow = true;

        return (finalIsShow&&!isOpendManorRedPoint);
    }


	public void GetAppliedPlayerList()
	{
		ProtocolManager.instance.SendMessage((int)NetProtocol.GuildMsg.GET_APPLIED_PLAYER_REQ, null);
	}
    //申请列表
    public List<NetProtocol.InvoterInfo> appliedPlayerList = new List<NetProtocol.InvoterInfo>();

    public Dictionary<long, NetProtocol.InvoterInfo> appliedPlayerDict = new Dictionary<long, NetProtocol.InvoterInfo>(); 

    /// <summary>
    /// Keeps appliedPlayerDict keyed by applicant id and rebuilds appliedPlayerList from it after
    /// every message.
    /// </summary>
    private void OnGetAppliedPlayerComp(params object[] args)
	{
		var resp = args[1] as NetProtocol.GuildInvoteListForMasterResp;
		if (resp.type == (byte)editType.All)
        {
            // A full list replaces the dictionary with a new instance. If one list contains the
            // same id twice, Dictionary.Add throws.
            appliedPlayerDict = new Dictionary<long, NetProtocol.InvoterInfo>();

            foreach (NetProtocol.InvoterInfo t in resp.lists)
            {
                appliedPlayerDict.Add(t.id,t);
            }
        }
        else if (resp.type == (byte)editType.Add || resp.type == (byte)editType.Modife)
        {
            foreach (NetProtocol.InvoterInfo t in resp.lists)
            {
                // Add and Modify both remove any existing entry and then add the new one, so
                // either type acts as an insert-or-replace.
                if (appliedPlayerDict.ContainsKey(t.id))
                {
                    appliedPlayerDict.Remove(t.id);
                }
                appliedPlayerDict.Add(t.id, t);
            }
        }
        else if ((resp.type == (byte)editType.Delete))
        {
            foreach (NetProtocol.InvoterInfo t in resp.lists)
            {
                if (appliedPlayerDict.ContainsKey(t.id))
                {
                    appliedPlayerDict.Remove(t.id);
                }
            }
        }

        // updateList and appliedPlayerList receive the same entries in dictionary enumeration
        // order. The event gets the separate list, so listeners that change it do not alter
        // appliedPlayerList.
        List<NetProtocol.InvoterInfo> updateList = new List<NetProtocol.InvoterInfo>();
        appliedPlayerList.Clear();
        foreach (NetProtocol.InvoterInfo t in appliedPlayerDict.Values)
        {
            updateList.Add(t);
            appliedPlayerList.Add(t);
        } 

        EventManager.instance.DispatchEvent(EventManager.instance, "GET_APPLIED_PLAYER_LIST_COMP", updateList);
        // The new-applicant tip uses CanEditApplied, which covers leader and vice leader only. The
        // badge below uses CanEditAppliednew, which also covers group leaders.
        if (resp.type == (byte)editType.Add)
		{
			if (ManagerTemplate<GuildManager>.instance.CanEditApplied())
			{
                TipsManager.ShowOTTip("guild_new_apply");
			}
		}
        UpdateShineMemberRecruit();
	}

    /// <summary>
    /// The member-manage badge is 1 when the player can handle applications and at least one
    /// applicant is stored, and 0 otherwise.
    /// </summary>
    public void UpdateShineMemberRecruit()
    {
        if (CanEditAppliednew() && appliedPlayerDict.Count > 0)
        {
            ManagerTemplate<RedPointManager>.instance.updateRedPoint("GUILD_MEMBER_MANAGE", 1);
        }
        else
        {
            ManagerTemplate<RedPointManager>.instance.updateRedPoint("GUILD_MEMBER_MANAGE", 0);
        }
    }

    public int MemberRecruitStatus()
    {
        if (CanEditAppliednew() && appliedPlayerDict.Count > 0)
        {
            return 1;
        }
        return 0;
    }

	/// <summary>
	/// GET_HERO_INFO is when the player's career is known, so the career-filtered skill id list can
	/// be built if init found none.
	/// </summary>
	private void _OnGetHeroInfo(params object[] args)
	{
		_ResetGuildSkillIds();
	}

    /// <summary>
    /// 有人加入就切换Host界面
    /// </summary>
    private void OnUpdatePlayerInfo(params object[] args)
    {
        // LastGuildID starts at -1, so the first notification always refreshes. After that, only a
        // change of guild_id sends the panel notification and requests all guild data again.
        if (LastGuildID != PlayerManager.me.guild_id)
        {
            PureMVC.Patterns.Facade.Instance.SendNotification("GUILD_REF_HOST_PANEL");
            LastGuildID = PlayerManager.me.guild_id;
            GetGuildInfo();
        }
    }
    #region 成员信息

    // 成员列表
    public List<NetProtocol.MemberInfo> MemberInfoList = new List<NetProtocol.MemberInfo>();

    // 成员列表
	private Dictionary<long, NetProtocol.MemberInfo> memberDict = new Dictionary<long, NetProtocol.MemberInfo>();

    #endregion

    #region 帮派个人列表
    // 获取帮派列表
    private void OnGetGuildRankInfo(params object[] args)
    {
        var resp = args[1] as NetProtocol.GuildGetRankInfoResp;
        GuildRankList = new List<NetProtocol.GuildRankInfo>(resp.guild_rank_info);
        // Sorts by rank ascending. The nested comparison returns -1, 0 or 1 just as
        // sp1.rank.CompareTo(sp2.rank) would.
        GuildRankList.Sort((NetProtocol.GuildRankInfo sp1, NetProtocol.GuildRankInfo sp2) =>
        {
            return sp1.rank <= sp2.rank ? (sp1.rank >= sp2.rank ? 0 : -1) : 1;
        });
    }

    /// <summary>
    /// Starts at -1 so that OnUpdatePlayerInfo treats the first guild id it sees, even 0, as a
    /// change.
    /// </summary>
    private long LastGuildID = -1;

    #endregion

    #region 个人信息

    // 个人信息
    private void OnGetMyMemberInfo(params object[] args)
    {
		// memberInfo is replaced only on success. The level-up badge and the storage request below
		// run on failure too.
		int errCode = (int)args[0];
		if(0 == errCode)
		{
			var dresp = args[1] as NetProtocol.MemberDetailInfoResp;
			memberInfo = dresp.info;
		}


		_UpdateGuildLevelUpRedPoint();

		// Requests storage info whenever the list is still null. Until a full-load response
		// arrives, each member info response sends another request.
		if(null == guildStorageGoods)
		{
			(PureMVC.Patterns.Facade.Instance.RetrieveProxy(GuildProxy.NAME) as GuildProxy).GetGuildStorageInfo();
		}
		EventManager.instance.DispatchEvent(EventManager.instance, "GET_GUILD_MEMBER_INFO");
    }

    public void GetMemberPlayerList()
    {
        ProtocolManager.instance.SendMessage((int)NetProtocol.GuildMsg.GET_MEMBER_PLAYER_REQ, null);
    }
    #endregion

    #region 帮派愿望
    /// <summary>
    /// 帮派愿望更新  红点
    /// </summary>
    private void _OnGuildWishUpdated(params object[] args)
    {
        _UpdateGuildWishRedPoint();
    }

    /// <summary>
    /// Without a guild, the badge's once-state is disabled and the badge is turned off. With a
    /// guild, the once-state is opened and the value comes from the social manager's wish list.
    /// </summary>
    void _UpdateGuildWishRedPoint()
    {
        if (null == guildInfo || guildInfo.id <= 0)
        {
            ManagerTemplate<RedPointManager>.instance.DisableOnceState("GUILD_WISH");
            ManagerTemplate<RedPointManager>.instance.updateRedPoint("GUILD_WISH", false);
            return;
        }

        ManagerTemplate<RedPointManager>.instance.openOnceState("GUILD_WISH");

		if (null == ManagerTemplate<SocialManager>.instance.nWishListResp)
		{
			ManagerTemplate<RedPointManager>.instance.updateRedPoint("GUILD_WISH", 0);
			return;
		}

        if (null == ManagerTemplate<SocialManager>.instance.nWishListResp.wishing_info
            || ManagerTemplate<SocialManager>.instance.nWishListResp.wishing_info.Length <= 0)
        {
            ManagerTemplate<RedPointManager>.instance.updateRedPoint("GUILD_WISH", 0);
            return;
        }

        // Only the first wishing entry is checked. A reward_status of 1 lights the badge, and any
        // other value clears it.
        if (ManagerTemplate<SocialManager>.instance.nWishListResp.wishing_info[0].reward_status == 1)
        {
            ManagerTemplate<RedPointManager>.instance.updateRedPoint("GUILD_WISH", 1);
        }
        else
        {
            ManagerTemplate<RedPointManager>.instance.updateRedPoint("GUILD_WISH", 0);
        }
    }

    #endregion

    /// <summary>
    /// Needs remaining donations above 0. The badge then lights if the player can afford either the
    /// coin option (config 1) or the gold option (config 2); only the first currency of each is
    /// compared.
    /// </summary>
    public void UpdateGuildDonateRedPoint()
    {
        // GetDonateCountData returns a byte, so a remaining count that would be negative wraps to
        // a large value instead of stopping here.
        if (0 >= ManagerTemplate<GuildManager>.instance.GetDonateCountData())
        {
            ManagerTemplate<RedPointManager>.instance.updateRedPoint("GUILD_DONATE",0);
            return;
        }
        Config.GuildDonate data = ManagerTemplate<GuildManager>.instance.GetGuildDonateConfig(1);
        int needCoin = data.donateCurrency[0].value;//铜钱
        if (PlayerManager.me.coin >= needCoin)
        {
            ManagerTemplate<RedPointManager>.instance.updateRedPoint("GUILD_DONATE",1);
            return;
        }

        Config.GuildDonate data2 = ManagerTemplate<GuildManager>.instance.GetGuildDonateConfig(2);
        int needMoney = data2.donateCurrency[0].value;//元宝
        if (PlayerManager.me.gold >= needMoney)
        {
            ManagerTemplate<RedPointManager>.instance.updateRedPoint("GUILD_DONATE", 1);
            return;
        }
        ManagerTemplate<RedPointManager>.instance.updateRedPoint("GUILD_DONATE", 0);
    }

    //所有的灵界相关红点控制
    private void _UpdateGuildSpiritWorldRedPoint()
    {
		// With the spirit-world function locked, all three badges are cleared and nothing else is
		// checked.
		if (!ManagerTemplate<PlayerManager>.instance.CheckOwnFunction((int)FunctionProperty.FunctionOpenFlag.FUNCTION_OPEN_FLAG_SPIRIT_WORLD))
		{
			ManagerTemplate<RedPointManager>.instance.updateRedPoint("GUILD_SPIRIT_WORLD_CALL", 0);
			ManagerTemplate<RedPointManager>.instance.updateRedPoint("GUILD_SPIRIT_WORLD_FIGHT", 0);
			ManagerTemplate<RedPointManager>.instance.updateRedPoint("GUILD_SPIRIT_WORLD_CAN_GET_REWARD", 0);
			return;
		}

        if (CanCallSpiritWorldBoss())
        {
			ManagerTemplate<RedPointManager>.instance.updateRedPoint("GUILD_SPIRIT_WORLD_CALL", 1);
		}
		else
		{
			ManagerTemplate<RedPointManager>.instance.updateRedPoint("GUILD_SPIRIT_WORLD_CALL", 0);
        }

		ManagerTemplate<RedPointManager>.instance.updateRedPoint("GUILD_SPIRIT_WORLD_CAN_GET_REWARD", CheckSpiritRedPoint());

		// The fight badge lights for the first available adventure whose boss has HP above 0 and
		// that the player has not challenged yet.
		AdventureInfo[] available = GetAvailableAdventureInfoList();
		for(int i=0; i<available.Length; i++)
		{
			if (null == available[i].boss_info || available[i].boss_info.cur_hp <= 0)
			{
				continue;
			}

			if(!ManagerTemplate<GuildManager>.instance.IsEnterAdventure(available[i].id))
			{
				ManagerTemplate<RedPointManager>.instance.updateRedPoint("GUILD_SPIRIT_WORLD_FIGHT", 1);
				return;
			}
        }
		ManagerTemplate<RedPointManager>.instance.updateRedPoint("GUILD_SPIRIT_WORLD_FIGHT", 0);
    }

    /// <summary>
    /// 检查宝箱红点
    /// </summary>
    bool CheckSpiritRedPoint()
    {
        // Lights when one of the player's own adventures has reward_state 1. The available list
        // always includes the player's own adventures, so this filter does not hide them.
        var datas = GetAvailableAdventureInfoList();

        for (int i = 0; i < datas.Length; i++)
        {
            if (datas[i].player_info.id == PlayerManager.me.id)
            {
                if (datas[i].reward_state == 1)
                {
                    return true;
                }
            }
        }
        return false;
    }

	//检查可否召唤boss
	public bool CanCallSpiritWorldBoss()
    {
		// The currency check runs first and records spiritWorldCost as a side effect, even when
		// the times check or the own-adventure check then fails.
		return IsSpiritWorldCurrencyEnough() && IsSpiritWorldTimesEnough() && GetAdventureInfo(PlayerManager.me.id) == null;
	}

	/// <summary>
	/// Needs adventureResp to be non-null. The base limit plus the VIP bonus, minus the activations
	/// used, must be positive. For example, 3 + 1 - 4 = 0 gives false.
	/// </summary>
	public bool IsSpiritWorldTimesEnough()
	{
		int maxTime = ManagerTemplate<GuildManager>.instance.adventureResp.max_activated_times;
        maxTime += ManagerTemplate<VipManager>.instance.GetVipPrivilegeInt(PlayerManager.me.vip, (int)VipProperty.VipPrivilegeValue.VIP_PRIVILEGE_GUILD_adventure_boss);
		int haveTime = ManagerTemplate<GuildManager>.instance.adventureResp.activated_times;
		int countTimes = maxTime - haveTime;
		if(countTimes > 0)
		{
			return true;
		}
		return false;
	}

	public Config.ActivationConsumption spiritWorldCost = null;
	/// <summary>
	/// The cost row is chosen by the number of activations so far. With three needHonor entries and
	/// 5 activations, the last entry (index 2) is used. needHonor must not be empty.
	/// </summary>
	public bool IsSpiritWorldCurrencyEnough()
	{
		//召唤boss货币消耗
		Config.Cfgadventure cfgadventure = ManagerTemplate<DungeonsManager>.instance.GetAdventureByLv(PlayerManager.me.lv, PlayerManager.me.inner_lv);
		if(null == cfgadventure)
		{
			return false;
		}

		Config.ActivationConsumption cost = null;
		int activeTimes = ManagerTemplate<GuildManager>.instance.adventureResp.activated_times;
		if (cfgadventure.needHonor.Count > activeTimes)
		{
			cost = cfgadventure.needHonor[activeTimes];
		}
		else
		{
			cost = cfgadventure.needHonor[cfgadventure.needHonor.Count - 1];
		}

		spiritWorldCost = cost;

		// If the cost's goods id matches a currency in ConstValue.CurrencyList, the player's money
		// of that currency is compared. Otherwise the cost is treated as a backpack item and its
		// count is compared.
		CurrencyData currency = ConstValue.CurrencyList.Find((CurrencyData e) => e.currencyGoodsId == cost.goodsId);
		if (null == currency)
		{	//find item
			return ManagerTemplate<ItemManager>.instance.SpecifyItemCount(cost.goodsId) >= cost.number;
		}
		else
		{	//find player property
			return ManagerTemplate<PlayerManager>.instance.GetPlayerMoney(currency.currencyName) >= cost.number;
        }
    }

    //帮派升级红点：下一级存在、自己是帮主且资金足够
    void _UpdateGuildLevelUpRedPoint()
    {
        // The badge needs guildInfo, a config row for the next level, and the leader position.
        // When all three hold, it shows whether the fund covers the cost.
        if (null == guildInfo)
        {
            ManagerTemplate<RedPointManager>.instance.updateRedPoint("GUILD_LEVEL_UP", 0);
            return;
        }

        if (null == ManagerTemplate<GuildManager>.instance.GetGuildUpConfig(guildInfo.level + 1) || !ManagerTemplate<GuildManager>.instance.CanLevelUpGuild())
        {
            ManagerTemplate<RedPointManager>.instance.updateRedPoint("GUILD_LEVEL_UP", 0);
            return;
        }

        bool canLevelUp = IsGuildLevelUpItemEnough() && IsGuildLevelUpCurrencyEnough();
        ManagerTemplate<RedPointManager>.instance.updateRedPoint("GUILD_LEVEL_UP", canLevelUp ? 1 : 0);
    }

    public void UpdateGuildStorageExchangeRedPoint(bool ifShow)
    {
        ManagerTemplate<RedPointManager>.instance.updateRedPoint("GUILD_STORAGE_EXCHANGE", ifShow);
    }

    /// <summary>
    /// Turning the new-goods badge off always goes through. Turning it on is skipped while the
    /// storage view is showing.
    /// </summary>
    public void UpdateGuildStorageNewGoodsRedPoint(bool ifShow)
    {
        //仓库界面正在显示时不提示新物品
        if (ifShow && isShowingStorageView)
        {
            return;
        }
        ManagerTemplate<RedPointManager>.instance.updateRedPoint("GUILD_STORAGE_NEW_GOODS_ADDED", ifShow);
    }

    /// <summary>
    /// Lights the exchange badge if any stored goods pass every CanExchange check. Needs the list
    /// to exist, which op 1 guarantees before this is called.
    /// </summary>
    void _UpdateGuildStorageExchangeRedPoint()
    {
        bool anyExchangeable = _guildStorageGoods.Exists((GuildStorageGoods e) => CanExchange(e));
        UpdateGuildStorageExchangeRedPoint(anyExchangeable);
    }

    /// <summary>
    /// Always true, so level-up affordability depends only on the fund check.
    /// </summary>
    public bool IsGuildLevelUpItemEnough()
    {
        return true;
    }
    /// <summary>
    /// Compares the guild's current fund with the first cost entry of the next level's config. It
    /// returns false when no next level exists, meaning the guild is at max level.
    /// </summary>
    public bool IsGuildLevelUpCurrencyEnough()
    {
        Config.GuildUplv data = ManagerTemplate<GuildManager>.instance.GetGuildUpConfig();
        if (data == null)
        {
            return false;//满级
        }

        int dataGuildMoneyCt = data.upvlCost[0].value;//铜钱

        if (ManagerTemplate<GuildManager>.instance.guildInfo.cur_fund_value < dataGuildMoneyCt)
        {
            return false;//铜钱不足
        }
       
        return true;
    }
	/// <summary>
	/// Needs donate config row 1 and compares player coin with its first currency value.
	/// </summary>
	public bool IsDonateCoinEnough()
	{
		Config.GuildDonate data = ManagerTemplate<GuildManager>.instance.GetGuildDonateConfig(1);
		int needCoin = data.donateCurrency[0].value;//铜钱
		return PlayerManager.me.coin >= needCoin;
	}
	/// <summary>
	/// Needs donate config row 2 and compares player gold with its first currency value.
	/// </summary>
	public bool IsDonateGoldEnough()
	{
		Config.GuildDonate data2 = ManagerTemplate<GuildManager>.instance.GetGuildDonateConfig(2);
		int needMoney = data2.donateCurrency[0].value;//元宝
		return PlayerManager.me.gold >= needMoney;
	}
    /// <summary>
    /// 玩家进入游戏的时候请求所有帮派信息。
    /// </summary>
    private void EnterGameGetGuildInfo(params object[] args)
    {
        // IsInitHasGuild tells OnGetGuildInfo to suppress the join and quit tips for this first
        // response after entering the game.
        if (PlayerManager.me.guild_id > 0)
        {
            IsInitHasGuild = true;
			GetGuildInfo();
        }
    }
    /// <summary>
    /// 拿到帮派信息
    /// </summary>
	public void GetGuildInfo(params object[] args)
    {
		// Clears the member cache before the new member list request, so the next member list
		// response starts from empty.
		memberDict.Clear();
		if(null != this.MemberInfoList)
		{
			MemberInfoList.Clear();
		}
		this.GetMemberPlayerList();
        ProtocolManager.instance.SendMessage((int)NetProtocol.GuildMsg.GET_GUILD_INFO_REQ, null);
        ProtocolManager.instance.SendMessage((int)NetProtocol.GuildMsg.GET_MEMBER_INFO_REQ, null);
        ProtocolManager.instance.SendMessage((int)BossMsg.DUNGEON_GUILD_HOME_REQ, null);

		// The rank request is sent only while no rank list has ever arrived, so it goes out once
		// per session.
		ProtocolManager.instance.SendMessage((int)NetProtocol.GuildMsg.GET_GUILD_TREE_REQ, null);
        //获取到帮派排行信息
        if (null == GuildRankList)
        {
            ProtocolManager.instance.SendMessage((int)NetProtocol.GuildMsg.GET_GUILD_RANK_REQ, null);
        }
    }

	/// <summary>
	/// Compares the old guildInfo with the new response to detect joining or leaving, then stores
	/// it and recalculates the guild-dependent badges.
	/// </summary>
	private void OnGetGuildInfo(params object[] args)
    {
		var resp = args[1] as NetProtocol.GuildDetailInfoResp;
        // Moving from no guild to a guild sends the panel notification to the master and shows a
        // join tip to anyone else. Moving from a guild to no guild shows the quit tip. The first
        // response after login skips both.
        if (!IsInitHasGuild)
        {
            if ((guildInfo == null || guildInfo.id == 0) && resp.info.id > 0)
            {
                if (PlayerManager.me.id == resp.info.master_id)
                {
                    PureMVC.Patterns.Facade.Instance.SendNotification("GUILD_SHOW_PANEL");
                }
                else
                {
					TipsManager.ShowOTTip("join_guild_suc");
                }
            }
            else if (resp.info.id == 0 && guildInfo != null && guildInfo.id > 0)
            {
				TipsManager.ShowOTTip("quit_guild_suc");
            }
        }
        // The suppression flag lasts for a single response only.
        IsInitHasGuild = false;
        guildInfo = resp.info;
            
        _UpdateGuildLevelUpRedPoint();
		UpdateGuildDonateRedPoint();
        UpdateGuildSkillRedPoint();

		_UpdateGuildWishRedPoint();

		//更新商店红点
		ManagerTemplate<MallManager>.instance.UpdateShopRedPoint();
    

		EventManager.instance.DispatchEvent(EventManager.instance, "GET_GUILD_INFO_COMP");
    }
	
    /// <summary>
    /// Applies a full, add, modify or delete update to memberDict through DirectionUpdate. It then
    /// rebuilds MemberInfoList as a new list sorted by position ascending and recounts the vice and
    /// group leaders.
    /// </summary>
    private void OnGetMemberPlayerComp(params object[] args)
    {
		
        var resp = args[1] as NetProtocol.MemberListResp;
		if (resp.type == (byte)editType.All)
		{
			memberDict.Clear();
            ArrayUtils.ForEach(ref resp.list, (e) => DirectionUpdate(e, true));
		}
		else if (resp.type == (byte)editType.Add || resp.type == (byte)editType.Modife)
		{
            ArrayUtils.ForEach(ref resp.list, (e) => DirectionUpdate(e, true));
		}
		else if ((resp.type == (byte)editType.Delete))
		{
            ArrayUtils.ForEach(ref resp.list, (e) => DirectionUpdate(e, false));
		}

        List<NetProtocol.MemberInfo> updateList = new List<NetProtocol.MemberInfo>();
        viceLeaderCount = 0;
        goupLeaderCount = 0;

        foreach (NetProtocol.MemberInfo e in memberDict.Values)
        {
            var pos = e.position;
            if (pos == (byte)Config.GuildPosition.Vice_leader)
            {
                ++viceLeaderCount;
            }
            else if (pos == (byte)Config.GuildPosition.Group_leader)
            {
                ++goupLeaderCount;
            }

            updateList.Add(e);
        }
        updateList.Sort((NetProtocol.MemberInfo sp1, NetProtocol.MemberInfo sp2) =>
        {
            return sp1.position <= sp2.position ? (sp1.position >= sp2.position ? 0 : -1) : 1;
        });
        MemberInfoList = updateList;

		EventManager.instance.DispatchEvent(EventManager.instance, "GET_MEMBER_LIST_COMP", updateList);
    }

    /// <summary>
    /// Removes any existing entry for the id first. With bSave true it then re-adds the entry,
    /// which acts as an upsert; with bSave false the removal acts as a delete. Null entries are
    /// skipped.
    /// </summary>
    void DirectionUpdate(NetProtocol.MemberInfo info, bool bSave)
    {
        if (null == info)
        {
            return;
        }
        if (memberDict.ContainsKey(info.id))
        {
            memberDict.Remove(info.id);
        }

        if (!bSave)
        {
            return;
        }
        memberDict.Add(info.id, info);
    }
    /// <summary>
    /// 取得是否申请信息  if(GetApplied(gid) > 0)
    /// </summary>
    /// <param name="gid"></param>
    /// <returns></returns>
    public long GetApplied(long gid)
    {
		// Returns gid itself when it is in the applied list and 0 otherwise, so a gid of 0 cannot
		// be told apart from "not applied".
		if (null == appliedGuildIDList)
		{
			return 0;
		}
		foreach (long data in appliedGuildIDList)
        {
            if (data == gid)
            {
                return data;
            }
        }
        return 0;
    }

	// 根据ID找到帮派捐献的职位信息
	public Config.GuildDonate GetGuildDonateConfig(int id)
	{
		return _guildDoantetpl.data.Find((Config.GuildDonate e) => e.id == id);
	}
    // 取得帮派等级信息
    public Config.GuildUplv GetGuildUpConfig()
    {
        if (guildInfo == null)
        {
            return null;
        }
        return GetGuildUpConfig(guildInfo.level + 1);
    }
    // 取得帮派等级信息
    public Config.GuildUplv GetGuildUpConfig(int level)
    {
        // Returns null for a level with no row. That null is how the next-level lookups detect the
        // max level.
        return _guilduptpl.data.Find((Config.GuildUplv e) => e.level == level);
    }
	// 通过领地战ID获取领地战信息（领地表id）
	public Config.GuildAreaInfo GetGuildAreaInfo(int areaID)
	{
        return _guildManortpl.data.Find((Config.GuildAreaInfo e)=> e.id == areaID);
	}
    // 通过玩家地图外景ID获取领地战信息（领地表id）
    public Config.GuildAreaInfo GetGuildAreaInfoByMapInfoSceneid(int sceneid)
	{
        return _guildManortpl.data.Find((Config.GuildAreaInfo e) => e.outdoorSceneId == sceneid);
    }
	//通过主界面领地景id（服务器的场景id）获取领地信息
	public Config.GuildAreaInfo GetGuildAreaInfoBySceneId(int sceneid)
	{
        return _guildManortpl.data.Find((Config.GuildAreaInfo e) => e.sceneId == sceneid);
    }
    // 通过提示的ID获取对应提示
    public Config.GuildLog GetData(byte tipsID)
	{
        return _guildLogtpl.data.Find((Config.GuildLog e) => e.id == tipsID);
    }

    /// <summary>
    /// Returns null for ids that are not in the member dictionary.
    /// </summary>
    internal NetProtocol.MemberInfo GetMemberInfo(long id)
    {
        if (memberDict.ContainsKey(id))
        {
            return memberDict[id];
        }
        return null;
    }
	//个人排行数据
    public List<NetProtocol.GuildRankInfo> GetGuildRankList()
    {
        return GuildRankList;
    }
	/// <summary>
	/// 帮派捐献排行
	/// </summary>
	public List<NetProtocol.MemberInfo> GetDonateRankList()
	{

		NetProtocol.MemberInfo[] teamNames = MemberInfoList.ToArray();
		List<NetProtocol.MemberInfo> lst = new List<NetProtocol.MemberInfo>(teamNames);
		// Works on a copy, so MemberInfoList keeps its position order. The comparer sorts
		// today_donate in descending order, and members with zero or negative donations are then
		// removed from the end back to the front.
		if (lst.Count > 1)
		{
			lst.Sort((NetProtocol.MemberInfo sp1, NetProtocol.MemberInfo sp2) => { return sp1.today_donate <= sp2.today_donate ? (sp1.today_donate >= sp2.today_donate?0:1):-1; });
		}
		for(int i=lst.Count-1; i>=0; i--)
		{
			NetProtocol.MemberInfo t = lst[i];
			if(t.today_donate <= 0)
			{
				lst.RemoveAt(i);
			}
		}
		return lst;
	}

	/// <summary>
	/// Gives a 1-based position in the donate ranking, or 0 when absent. With a single member who
	/// has donated, it returns 1 without checking whose entry it is.
	/// </summary>
	public int getMyDonateRankPosition()
	{
		if (MemberInfoList.Count == 1)
		{
			if (MemberInfoList[0].today_donate > 0)
			{
				return 1;
			}
		}

		List<NetProtocol.MemberInfo> rankList = GetDonateRankList();
		for(int i=0; i<rankList.Count; i++)
		{
			NetProtocol.MemberInfo t = rankList[i];
			if(t.id == PlayerManager.me.id)
			{
				return i+1;
			}
		}
		return 0;
	}

	/// <summary>
	/// Subtracts all donations used from the donateCount of the current level's upgrade row. For
	/// example, 5 - 3 leaves 2. It needs guildInfo and that row to exist.
	/// </summary>
	public byte GetDonateCountData()
    {
        if (null == memberInfo)
        {
            return 0;
        }
        int alreadyCt = 0;
        for (int i = 0; i < memberInfo.donate_count.Length; i++)
        {
			alreadyCt += memberInfo.donate_count[i].count;
        }
        // The result is cast to byte, so a count above the limit wraps. For example, 3 - 5 becomes
        // 254.
        return (byte)((ManagerTemplate<GuildManager>.instance.GetGuildUpConfig(ManagerTemplate<GuildManager>.instance.guildInfo.level).donateCount) - alreadyCt);
    }

	/// <summary>
	/// Needs memberInfo. It sums the counts recorded under index 1; GetGoldDonateCount below does
	/// the same for index 2.
	/// </summary>
	public int GetCoinDonateCount()
	{
		int nCount = 0;
		for (int i = 0; i < memberInfo.donate_count.Length; i++)
		{
			if(memberInfo.donate_count[i].index == 1)
			{
				nCount += memberInfo.donate_count[i].count;
			}
		}
		return nCount;
	}


	public int GetGoldDonateCount()
	{
		int nCount = 0;
		for (int i = 0; i < memberInfo.donate_count.Length; i++)
		{
			if(memberInfo.donate_count[i].index == 2)
			{
				nCount += memberInfo.donate_count[i].count;
			}
		}
		return nCount;
	}



    /// <summary>
    /// Leader and vice leader may handle applications here. CanEditAppliednew and CanQuitMember
    /// also allow group leaders, and CanLevelUpGuild and IsGuildLeader require the leader. Each
    /// check returns false without memberInfo.
    /// </summary>
    public bool CanEditApplied()
    {
		if (null == memberInfo)
		{
			return false;
		}
		return memberInfo.position == (int)Config.GuildPosition.Leader || memberInfo.position == (int)Config.GuildPosition.Vice_leader;
    }

    public bool CanEditAppliednew()
    {
        if (this.memberInfo == null)
		{
			return false;
		}
        return memberInfo.position == (int)Config.GuildPosition.Leader || memberInfo.position == (int)Config.GuildPosition.Vice_leader || memberInfo.position == (int)Config.GuildPosition.Group_leader;
    }

    public bool CanQuitMember()
    {
		if (this.memberInfo == null)
		{
			return false;
		}
        return memberInfo.position == (int)Config.GuildPosition.Leader || memberInfo.position == (int)Config.GuildPosition.Vice_leader || memberInfo.position == (int)Config.GuildPosition.Group_leader;
    }

    public bool CanLevelUpGuild()
    {
		if (null == memberInfo)
		{
			return false;
		}
		return memberInfo.position == (int)Config.GuildPosition.Leader;
    }

    public bool CanEditNotice()
    {
		if (null == memberInfo)
		{
			return false;
		}
		return (memberInfo.position == (int)Config.GuildPosition.Leader || memberInfo.position == (int)Config.GuildPosition.Vice_leader);
    }

    public bool IsGuildLeader()
    {
		if (null == memberInfo)
		{
			return false;
		}
		return memberInfo.position == (int)Config.GuildPosition.Leader;
    }

    public bool CanArrangeMember()
    {
		if (null == memberInfo)
		{
			return false;
		}
		return memberInfo.position == (int)Config.GuildPosition.Leader || memberInfo.position == (int)Config.GuildPosition.Vice_leader;
    }
    #region 领地战

    /// <summary>
    /// The four stage properties below all return false before any stage message arrives.
    /// </summary>
    public bool IsManorWarStart
    {
		get
        {
			if (null == manorStageInfo)
			{
				return false;
			}
            return manorStageInfo.stage == (byte)ManorStage.ManorStageHitBefor || manorStageInfo.stage == (byte)ManorStage.ManorStageFight;
        }
    }
    public bool IsManorWarEnd
    {
        get
        {
            if (manorStageInfo == null)
			{
				return false;
			}
            return manorStageInfo.stage == (byte)ManorStage.ManoStageFightEnd || manorStageInfo.stage == (byte)ManorStage.ManorStageRest;
        }
    }
    public bool IsManorWarApply
    {
        get
        {
            if (manorStageInfo == null)
            {
                return false;
            }
            return manorStageInfo.stage == (byte)ManorStage.ManorStageSignUp;
        }
    }
    public bool IsManorWarMatch
    {
        get
        {
            if (manorStageInfo == null)
            {
                return false;
            }
            return manorStageInfo.stage == (byte)ManorStage.ManorStageSignUpMatching;
        }
    }
    #endregion

    //帮派成员判断
    public bool isGuildMemeber(long playerId)
    {
        // Linear scan of the cached member list, so it reflects only the last member list
        // response.
        for (int i = 0; i < MemberInfoList.Count; i++)
        {
            if (MemberInfoList[i].id == playerId)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// On success, opens the result rank view with the response; errors are ignored.
    /// </summary>
    public void _OnGetGuildWarResultResp(params object[] args)
    {
        int errCode = (int)args[0];
        if (0==errCode)
        {
            NetProtocol.GuildWarResultResp resp = args[1] as NetProtocol.GuildWarResultResp;
            GuildWarResultRankView.OpenUI(resp);
        }
    }

    public void SetNuggetDungeonEnterCfg(DungeonTemplate value)
    {
        mNuggetDungeonEnterCfg = value;
    }

    public DungeonTemplate GetNuggetDungeonEnterCfg()
    {
        return mNuggetDungeonEnterCfg;
    }

	/// <summary>
	/// Called every engine tick, but it runs the fruit badge refresh only when at least 1,000 ms of
	/// server time have passed since its last run.
	/// </summary>
	public class GuildTicker : ITickObject
	{
		long _lastActionTime = 0L;
		long _duration = 1000L;
		public void Update()
		{
			long curTime = ManagerTemplate<TimeManager>.instance.CurServerTime();
			// Using the absolute difference also makes a backward jump in server time trigger a
			// refresh. For example, a last run at 5,000 and a current time of 5,600 skips, while
			// 6,000 runs; after a jump back to 1,000, it runs again at once.
			if(Mathf.Abs(curTime - _lastActionTime) < _duration)
			{
				return;
			}
			_lastActionTime = curTime;
			ManagerTemplate<GuildManager>.instance.UpdateShineForTreeCalculate();
		}
		void SendMessage()
		{
		}
	}
	
    /// <summary>
    /// The byte type field of the member and applicant list responses is compared with these
    /// values: 1 is a full list, 2 an add, 3 a modify and 4 a delete.
    /// </summary>
    public enum editType
    {
		none = 0,
        All = 1,//全部
        Add,//添加
        Modife,//修改
        Delete//删除
    }

}
