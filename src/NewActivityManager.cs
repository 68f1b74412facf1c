/*
 * Keeps the client-side state for a large set of in-game activities. OnInit loads their config
 * tables once, registers network protocol handlers and game events, and each arriving server
 * response is cached in a field or dictionary. Handlers share one shape: args[0] is a result code
 * and args[1] the packet, which is cast, stored, and then pushed to any open panel, red-point node
 * or broadcast event. Lookup methods search the loaded tables by id, level range or type, while
 * the red-point methods recompute counts from the cached responses. Refreshes of the new-activity
 * panel are batched: UpdateAll schedules one delayed UpdateView, which sends (type, active,
 * notice) tuples as a PureMVC notification, and OnDispose unregisters the listeners it lists and
 * cancels a pending refresh.
 */
using System.Collections.Generic;
using UnityEngine;
using PrireLin.Managers;
using NetProtocol;

public partial class NewActivityManager : ManagerTemplate<NewActivityManager> {
	//活动项的内存内容 连接到的是底层的数据.但是确是维护在新活动管理器里面.
    public enum ActivityType {
        /// <summary>
        /// The first six members carry explicit values 0 to 5 and the rest continue implicitly as 6
        /// to 10. These integers are appended to "NEW_ACTIVITY" to form red-point keys, so
        /// GuildActivity becomes "NEW_ACTIVITY9" and LoginActivity "NEW_ACTIVITY10". Reordering or
        /// inserting members changes those keys.
        /// </summary>
        GrowUp = 0,
        FirstRecharge = 1,
        Invent = 2,
        Wing = 3,
        Recharge = 4,
        ContinueRecharge = 5,
        AccumulativeRechargeAct,
        AccumulativeConsumeAct,
        OpenServerIn7Days,
        GuildActivity,
		LoginActivity
    }
    /// <summary>
    /// Keys into activityInfoDict, used by LevelNotice, InvestState and RechargeSumState to fetch
    /// the server's ActivityInfo for those three activities.
    /// </summary>
    public const int ID_LEVEL = 1;
    public const int ID_YUEKA = 2;
    public const int ID_RECHRAGE = 3;
    //event manager 用到的广播事件类型
    public const string EVENT_UPDATE_LOGIN_ACTIVITY = "EVENT_UPDATE_LOGIN_ACTIVITY";
    /// <summary>
    /// Event names dispatched through the event manager. The login-activity event carries the
    /// current LoginActivityResp, the treasure event follows each successful find-treasure reply,
    /// and the consume event follows every accumulation-activity reply.
    /// </summary>
    public const string EVENT_UPDATE_TREASURE = "EVENT_UPDATE_TREASURE";
    public const string EVENT_ACCULATED_CONSUME_ACTIVITY_UPDATED = "EVENT_ACCULATED_CONSUME_ACTIVITY_UPDATED";
    //加载的策划表格.策划部分dislink
    private Config.AcitivityConditionConfigTbl activityCondtionTbl;
    /// <summary>
    /// These tables are fetched from ConfigDataManage in OnInit and only read afterwards. Lookups
    /// that dereference them without a null check, such as ClashChallengeReward or
    /// GetOpenServiceInfo, depend on OnInit having run.
    /// </summary>
    private Config.ClashChallengeRewardDataTbl clashChallengeRewardTbl;
    private Config.OpenServerActivityConfigTbl openServiceTbl;
    private Config.OpenServerActivityRewardConfigTbl openServiceRewardTbl;
    private Config.OnlineAwardCfgTbl onlineActivityRewardTbl;
	public Config.ContinueRechargeRewardConfigTbl continueRechargeRewardConfigTbl;
    /// <summary>
    /// Scanned by LevelNotice and RechargeSumState through their public getters; OnInit creates
    /// both lists empty.
    /// </summary>
    private List<Config.AcitivityConditionData> openServerListReward;
    private List<Config.AcitivityConditionData> rechargeSumListReward;
    //好像是和财神相关的配置表
    public List<Config.WheelGoldCfg> WheelGoldCfgs;
    
	/// <summary>
	/// Replaced wholesale by OnGetManekiNekoResp, which clears it and refills it from each
	/// successful WheelGoldBuyInfoResp, so it reflects only the latest reply.
	/// </summary>
	public List<NetProtocol.WheelGoldBuy> WheelColdInfoRewards = new List<NetProtocol.WheelGoldBuy>();

    /// <summary>
    /// Server ActivityInfo entries keyed by activity id. ActivitysInfoResp overwrites entries with
    /// the same id without removing others, so ids absent from a later packet keep their older
    /// data.
    /// </summary>
    private Dictionary<int, NetProtocol.ActivityInfo> activityInfoDict;
    
	//砸蛋活动 正在使用的次数?
    public int breakEggUsedTimes;
    
    private Config.BreakEggDataTbl nBreakEggTbl;

    //收集充值信息
    public NetProtocol.GetAccumulationRechargeResp ARR;

    //收集卡片的id,时间,状态.在packcard里面可以追踪到是玩家的时间卡.
    public NetProtocol.GetCardInfoResp CIR;

    public Config.AcitivityConditionData yuekaReward;

    //开服活动的活动id,时间,以及内容
    public NetProtocol.GetOpenActivityResp openserviceResp;

    /// <summary>
    /// Null until the first REQ_TIMELY_RECHARGE_RESP arrives. While it is null,
    /// ContinueRechargeActiveState and ContinueRechargeState both report false.
    /// </summary>
    public NetProtocol.GetContinueRechargeResp continueRechargeResp;

    /// <summary>
    /// 累计充值消耗
    /// </summary>
    public Dictionary<int, NetProtocol.CumulativeRechargeConsumeInfo> nCumulativeRechargeConsumeInfoResp = new Dictionary<int, NetProtocol.CumulativeRechargeConsumeInfo>();
    //累计活动部分的数据
    public Config.RechargeConsumeActivityConfigTbl rechargeConsumeActivityTBL;
    public Config.NewRechargeConsumeActivityConfigTbl NewRechargeConsumeActTBL;
    public Config.RechargeConsumeActivityRewardConfigTbl rechargeConsumeActivityRewardTBL;

	//全民狂欢活动.
	public Config.OperateActivityConfigTbl operateActivityConfigTbl;
	public Config.OperateActivityRewardConfigTbl operateActivityrewardTbl;

	//圣灵兑换活动
    public Config.ActivitycomposecfgTbl activityExchangeTbl;

	//找回资源?
    public Config.FindBackConfigDataTbl nFindBackTbl;
    /// <summary>
    /// Holds the first ContinueRechargeInfo with fm_id 68 from the latest NEWCHERGERP packet. A
    /// packet with no such entry leaves the previous value in place.
    /// </summary>
    public NetProtocol.ContinueRechargeInfo nContiueReInfoResp;

	//开服活动充值送礼
    public NetProtocol.GrowGiftInfoResp growGiftInfoResp;
    public Config.GrowGiftDataTbl growGiftDataTbl;

	//节日活动屠魔代码
    public Config.KillBossActivityCfgTbl nKillBossActivity;
    /// <summary>
    /// Latest kill-boss activity response. UpdateRed derives the red point of function-unit node 70
    /// from the p_state of its activity_infos.
    /// </summary>
    public NetProtocol.KillBossActivityInfoResp mKillBossInfoResp;

    /// <summary>
    /// 新活动的页面类型, 右边
    /// </summary>
    public ActivityType currentActivityViewType;

    /// <summary>
    /// 充值活动
    /// </summary>
    public NetProtocol.DayChargeActivityInfoResp nDailyChargeResp;
    /// <summary>
    /// Reset to false on every daily-recharge response and set to true only when some entry is in
    /// the FirstReward or SecondReward state.
    /// </summary>
    bool isDailyFristRecharge;
    public bool IsDailyFristRecharge { get { return isDailyFristRecharge; } }

	//单笔充值活动.
    public NetProtocol.SingleChargeActivityInfoResp nSingleChargeResp;
    /// <summary>
    /// 周榜周消费
    /// </summary>
    public NetProtocol.WeekChargeRankResp nWeeklyChargeResp_Now, nWeeklChargeResp_Bef;


    /// <summary>
    /// 公会互动活动
    /// </summary>
    public NetProtocol.TimeActivityInfoResp nGuildBossActResp;
    private Config.TimeActivityConfigTbl nTimeActConfigTbl;//活动表
    private Config.TimeActiivtyRewardConfigTbl nTimeActRewardConfigTbl;//活动榜单奖励
	//私人订制活动.
    public Config.OpenServerInvestConfigTbl nInvestGoldConfigTbl;
	//狂暴战力活动
    public NetProtocol.TimeActivityGuildPowerRankInfoResp nGuildPowerActResp;

    public NetProtocol.GuildPkActivityInfoResp nGuildPkInfoResp;//公会战活动

    public NetProtocol.TeamworkActResp nTeamworkActResp;//团战活动


    /// <summary>
    /// 公会合并经验活动
    /// </summary>
    public NetProtocol.MergeExpStateResp nMergeExpResp;
    public Config.MergeExpDataTbl nMergExpTbl;//经验活动表
    public Config.MergeExpRateDataTbl nMergRateTbl;//等级加成表


    /// <summary>
    /// 全名抢购活动
    /// </summary>
    public NetProtocol.PeopleBuyInfoResp peopleBuyInfoResp;
    public NetProtocol.PeopleBuyReq peopleBuyRequest;
    public Config.DataExhangePeopleBuyTbl dataExhangePeopleBuyTbl;
    public Config.DataPeopleBuyTbl dataPeopleBuyTbl;

    /// <summary>
    /// Diamond-wheel state from the WHEELGOLD responses, exposed read-only through
    /// WheelGoldRechargeInfo and WheelGoldRechargePlayerInfo. Each field stays null until a reply
    /// with a success code arrives.
    /// </summary>
    private NetProtocol.WheelGoldRechargeInfoResp wheelGoldRechargeInfoResp;
    private NetProtocol.WheelGoldRechargeBestResp wheelGoldRechargeBestResp;
    /// <summary>
    /// Copied from the latest info reply's rewards. UpdateDiamondWheelInfo subtracts its Count, the
    /// number of rewards already held, from the number earned.
    /// </summary>
    public List<NetProtocol.WheelGoldRecharge> WheelGoldRechargeRewards = new List<NetProtocol.WheelGoldRecharge>();

    public NetProtocol.WheelGoldRechargeInfoResp WheelGoldRechargeInfo { get { return wheelGoldRechargeInfoResp; } }
    public NetProtocol.WheelGoldRechargeBestResp WheelGoldRechargePlayerInfo { get { return wheelGoldRechargeBestResp; } }

    /// <summary>
    /// 每日累充活动
    /// </summary>
    private NetProtocol.CumulativeDayRechargeResp cumulativeDayRechargeResp;
	/// <summary>
	/// Set only when a CUMULATIVE_DAY_RECHARGE_RESP carries result code 0; failing replies leave
	/// the previous value.
	/// </summary>
	public NetProtocol.CumulativeDayRechargeResp CumulativeDayRecharge { get { return cumulativeDayRechargeResp; } }

    //热点活动(登录活动)
    private Config.DataLoginActivityTbl dataLoginActivityTbl;
    private List<Config.CfgLoginActivityData> _cfgLoginActivityDataList = null;
    private Config.DataLoginActivityRewardTbl dataLoginActivityRewardTbl;
    private List<Config.CfgLoginActivityReward> _cfgLoginActivityRewardList = null;
    private Dictionary<int, List<Config.CfgLoginActivityReward>> _cfgLoginActivityRewardMap;
    private NetProtocol.LoginActivityResp _loginActivityResp;
    /// <summary>
    /// Lazy getter. OnInit normally fills the backing list directly, but if the list is still null
    /// and the table exists, the table's data list is cached on first access. It returns null when
    /// the table itself is missing.
    /// </summary>
    public List<Config.CfgLoginActivityData> cfgLoginActivityDataList {
        get {
            if (_cfgLoginActivityDataList == null && dataLoginActivityTbl != null) {
                _cfgLoginActivityDataList = dataLoginActivityTbl.data;
            }
            return _cfgLoginActivityDataList;
        }
    }
    public List<Config.CfgLoginActivityReward> cfgLoginActivityRewardList {
        get {
            if (_cfgLoginActivityRewardList == null && dataLoginActivityRewardTbl != null) {
                _cfgLoginActivityRewardList = dataLoginActivityRewardTbl.data;
            }
            return _cfgLoginActivityRewardList;
        }
    }

    public NetProtocol.LoginActivityResp loginActivityResp {
        get { return _loginActivityResp; }
    }

    //藏宝图
    private Config.DataFindTreasureTbl dataFindTreasureTbl;
    private List<Config.CfgFindTreasure> _cfgFindTreasureList = null;
    
    private Config.DataTreasureTbl dataTreasureTbl;
    private List<Config.CfgTreasure> _cfgTreasureList = null;
    private NetProtocol.FindTreasureResp _findTreasureResp;
    /// <summary>
    /// Config row for the treasure the server reports as current. It is set from
    /// FindTreasureResp.current when that is above 0 and cleared to null otherwise.
    /// </summary>
    private Config.CfgTreasure _currentTreasure;            //当前计算出的藏宝图
	/// <summary>
	/// One-shot flag. CheckShowTreasureMap opens the treasure map panel only while this is true,
	/// and resets it to false first.
	/// </summary>
	public bool isOnClickBtnTreasure = false;               //是否在按上藏宝图按钮时显示藏宝图

    /// <summary>
    /// Uses the same lazy caching as the login-activity lists. GetCfgFindTreasure and
    /// GetCfgTreasure check this getter and cfgTreasureList for null before searching.
    /// </summary>
    public List<Config.CfgFindTreasure> cfgFindTreasureList {
        get {
            if (_cfgFindTreasureList == null && dataFindTreasureTbl != null) {
                _cfgFindTreasureList = dataFindTreasureTbl.data;
            }
            return _cfgFindTreasureList;
        }
    }

    public List<Config.CfgTreasure> cfgTreasureList {
        get {
            if (_cfgTreasureList == null && dataTreasureTbl != null) {
                _cfgTreasureList = dataTreasureTbl.data;
            }
            return _cfgTreasureList;
        }
    }
    
    public NetProtocol.FindTreasureResp findTreasureResp {
        get { return _findTreasureResp; }
    }

    public Config.CfgTreasure currentTreasure {
        get { return _currentTreasure; }
    }

    /// <summary>
    /// True only when a current treasure exists and its scene equals MapSceneManager.curMapID.
    /// ShowTreasureTips checks this before it reads the findTreasureResp coordinates.
    /// </summary>
    public bool curMapHasTreasure {
        get { return _currentTreasure != null ? (_currentTreasure.scenePos.scene == MapSceneManager.curMapID) : false; }
    }

    /// <summary>
    /// Linear search of the kill-boss config table by id. It returns null when the table is missing
    /// or no row matches.
    /// </summary>
    public Config.KillBossActivityCfg GetCfgByid(int id) {
        if (nKillBossActivity != null) {
            for (int i = 0; i < nKillBossActivity.data.Count; i++) {
                if (nKillBossActivity.data[i].id == id) {
                    return nKillBossActivity.data[i];
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Written by UpdateRed, which resets it to false on each call and raises it to true only when
    /// some kill-boss entry has p_state 1.
    /// </summary>
    public bool BossShine_Feedback = false;

    /// <summary>
    /// Computes the red point of function-unit node 70 from mKillBossInfoResp. An entry with
    /// p_state 1 sets the node to 1 and returns at once. Otherwise, if not every entry has p_state
    /// 2, the node is set to 1, or to 0 when isTure is true. All remaining cases, including a null
    /// response or an empty array, set it to 0.
    /// </summary>
    public void UpdateRed(bool isTure = false) {
        BossShine_Feedback = false;

        int isZero = 0;
        if (mKillBossInfoResp != null) {
            for (int i = 0; i < mKillBossInfoResp.activity_infos.Length; i++) {
                if (mKillBossInfoResp.activity_infos[i].p_state == 1) {
                    ManagerTemplate<RedPointManager>.instance.updateFuncUnitNode(70, 1, true);
                    BossShine_Feedback = true;
                    return;
                } else if (mKillBossInfoResp.activity_infos[i].p_state == 2) {
                    isZero += 1;
                }
            }

            // isZero counts the entries with p_state 2, so this branch runs while at least one
            // entry is in some other state. Example: states [2, 0, 2] give isZero 2, which is
            // below 3. States [2, 2] give isZero equal to the length, and control falls through to
            // set 0.
            if (isZero < mKillBossInfoResp.activity_infos.Length) {
                int tureZero = 1;
                if (isTure) {
                    tureZero = 0;
                }
                ManagerTemplate<RedPointManager>.instance.updateFuncUnitNode(70, tureZero, true);
                return;
            }

        }
        ManagerTemplate<RedPointManager>.instance.updateFuncUnitNode(70, 0, true);
    }

    /// <summary>
    /// Runs once when the manager starts. The login-activity, treasure and wheel-gold tables have
    /// their data lists read right away, so ConfigDataManage must have those tables loaded when
    /// this runs. The other tables are only stored here, and some of their lookup methods check
    /// them for null later.
    /// </summary>
    protected override void OnInit() {
        openServerListReward = new List<Config.AcitivityConditionData>();
        rechargeSumListReward = new List<Config.AcitivityConditionData>();

        activityInfoDict = new Dictionary<int, NetProtocol.ActivityInfo>();
        nKillBossActivity = ConfigDataManage.getInstance().KillBossActivityCfgTbl;
        clashChallengeRewardTbl = ConfigDataManage.getInstance().ClashChallengeRewardDataTbl;
        activityCondtionTbl = ConfigDataManage.getInstance().AcitivityConditionConfigTbl;
        openServiceTbl = ConfigDataManage.getInstance().OpenServerActivityConfigTbl;
        openServiceRewardTbl = ConfigDataManage.getInstance().OpenServerActivityRewardConfigTbl;
        onlineActivityRewardTbl = ConfigDataManage.getInstance().OnlineAwardCfgTbl;
		continueRechargeRewardConfigTbl = ConfigDataManage.getInstance().ContinueRechargeRewardConfigTbl;
        growGiftDataTbl = ConfigDataManage.getInstance().GrowGiftDataTbl;
        rechargeConsumeActivityTBL = ConfigDataManage.getInstance().RechargeConsumeActivityConfigTbl;
        NewRechargeConsumeActTBL = ConfigDataManage.getInstance().NewRechargeConsumeActivityConfigTbl;
        rechargeConsumeActivityRewardTBL = ConfigDataManage.getInstance().RechargeConsumeActivityRewardConfigTbl;
        operateActivityConfigTbl = ConfigDataManage.getInstance().OperateActivityConfigTbl;
        operateActivityrewardTbl = ConfigDataManage.getInstance().OperateActivityRewardConfigTbl;
        activityExchangeTbl = ConfigDataManage.getInstance().ActivitycomposecfgTbl;//圣灵兑换

        nTimeActConfigTbl = ConfigDataManage.getInstance().TimeActivityConfigTbl;//活动表
        nTimeActRewardConfigTbl = ConfigDataManage.getInstance().TimeActiivtyRewardConfigTbl;//活动榜单奖励
        nInvestGoldConfigTbl = ConfigDataManage.getInstance().OpenServerInvestConfigTbl;

        nMergExpTbl = ConfigDataManage.getInstance().MergeExpDataTbl;
        nMergRateTbl = ConfigDataManage.getInstance().MergeExpRateDataTbl;

        nFindBackTbl = ConfigDataManage.getInstance().FindBackConfigDataTbl;
        dataExhangePeopleBuyTbl = ConfigDataManage.getInstance().DataExhangePeopleBuyTbl;
        dataPeopleBuyTbl = ConfigDataManage.getInstance().DataPeopleBuyTbl;

        dataLoginActivityTbl = ConfigDataManage.getInstance().DataLoginActivityTbl;
        // Filling the cached lists here means the lazy getters only do work if a list is null
        // again later.
        _cfgLoginActivityDataList = dataLoginActivityTbl.data;
        dataLoginActivityRewardTbl = ConfigDataManage.getInstance().DataLoginActivityRewardTbl;
        _cfgLoginActivityRewardList = dataLoginActivityRewardTbl.data;

        dataTreasureTbl = ConfigDataManage.getInstance().DataTreasureTbl;
        _cfgTreasureList = dataTreasureTbl.data;
        dataFindTreasureTbl = ConfigDataManage.getInstance().DataFindTreasureTbl;
        _cfgFindTreasureList = dataFindTreasureTbl.data;

        WheelGoldCfgs = ConfigDataManage.getInstance().DataWheelGoldTbl.data;

        // Each protocol handler receives an object array whose first element is a result code and
        // whose second is the decoded packet. Most handlers here cast args[1] directly.
        PrireLin.Managers.ProtocolManager.instance.AddProtocolListent((int)ProtocolEnum.ACTIVITYS_INFO_RESP, ActivitysInfoResp);
        PrireLin.Managers.ProtocolManager.instance.AddProtocolListent((int)ProtocolEnum.ACCUMULATION_RECHARGE_RESQ, AccmulationRechargeResp);
        PrireLin.Managers.ProtocolManager.instance.AddProtocolListent((int)ProtocolEnum.CARD_INFO_RESQ_GET, CardInfoResp);
        PrireLin.Managers.ProtocolManager.instance.AddProtocolListent((int)ProtocolEnum.OPEN_SERVER_ACTIVITY_RESP, _OpenServiceResp);
		PrireLin.Managers.ProtocolManager.instance.AddProtocolListent((int)ProtocolEnum.REQ_TIMELY_RECHARGE_RESP, _ContinueRechargeResp);

        PrireLin.Managers.ProtocolManager.instance.AddProtocolListent((int)ProtocolEnum.CUMULATIVERECHARGECONSUMERESP, OnAccumulationActivityResp);//返利活动
        PrireLin.Managers.ProtocolManager.instance.AddProtocolListent((int)ProtocolEnum.NEWCHERGERP, NewRechargeInfo);
        PrireLin.Managers.ProtocolManager.instance.AddProtocolListent((int)ProtocolEnum.CUMULATIVERECHARGECONSUMEINFO, NewCumulativeConsume);


        PrireLin.Managers.ProtocolManager.instance.AddProtocolListent((int)ProtocolEnum.KILL_BOSS_INFO, OnGetKillBossResp);

        PrireLin.Managers.ProtocolManager.instance.AddProtocolListent((int)ProtocolEnum.GET_DAILY_RECHARGERESP, OnGetDailyRechargeResp);
        PrireLin.Managers.ProtocolManager.instance.AddProtocolListent((int)ProtocolEnum.GET_SINGLE_RECHARGE_RANKRESP, OnGetSingleRechargeResp);
        PrireLin.Managers.ProtocolManager.instance.AddProtocolListent((int)ProtocolEnum.GET_WEEKLY_RANKRESP, OnGetWeeklyRankInfoResp);
        PrireLin.Managers.ProtocolManager.instance.AddProtocolListent((int)ProtocolEnum.TIME_ACTIVITY_BASE_INFO_RESP, OnGetAllTimeActInfoResp);//限时活动基本消息，公会，战力?

        PrireLin.Managers.ProtocolManager.instance.AddProtocolListent((int)ProtocolEnum.TIME_ACTIVITY_GUILD_RANK_RESP, OnGetGuildRankInfoResp);
        PrireLin.Managers.ProtocolManager.instance.AddProtocolListent((int)ProtocolEnum.TIME_ACTIVITY_GUILD_POWER_RANK_RESP, OnGetGuildPowerInfoResp);

        PrireLin.Managers.ProtocolManager.instance.AddProtocolListent((int)ProtocolEnum.GUILD_PK_ACTIVITY_INFO_RESP, OnGetGuildPKActInfoResp);//公会
        PrireLin.Managers.ProtocolManager.instance.AddProtocolListent((int)ProtocolEnum.TEAMWORK_ACTIVITY_INFO_RESP, OnTeamworkActInfoResp);//团战

        PrireLin.Managers.ProtocolManager.instance.AddProtocolListent((int)ProtocolEnum.OPENSERVERINVESTRESP, OnInvestActivityStateResp);//报名
        PrireLin.Managers.ProtocolManager.instance.AddProtocolListent((int)ProtocolEnum.OPENSERVERINVESTSTATE, OnMyInvestStateResp);//总数量
        PrireLin.Managers.ProtocolManager.instance.AddProtocolListent((int)ProtocolEnum.OPENSERVERINVESTRANK, OnInvestRankResp);//排名

        PrireLin.Managers.ProtocolManager.instance.AddProtocolListent((int)ProtocolEnum.MERGE_EXP_STATE_RESP, MergeExpRespCom);

        PrireLin.Managers.ProtocolManager.instance.AddProtocolListent((int)ProtocolEnum.FIND_BACK_RESOURCE_RESP, OnFindBackResp);
        PrireLin.Managers.ProtocolManager.instance.AddProtocolListent((int)ProtocolEnum.FIND_BACK_STATE_RESP, OnFindBackStateResp);

        PrireLin.Managers.ProtocolManager.instance.AddProtocolListent((int)ProtocolEnum.BREAK_EGG_TIMES, updateBreakEggTimes);

        PrireLin.Managers.ProtocolManager.instance.AddProtocolListent((int)ProtocolEnum.PEOPLE_BUY_INFO_RESP, OnPeopleBuyInfoResp);

        PrireLin.Managers.ProtocolManager.instance.AddProtocolListent((int)ProtocolEnum.CUMULATIVE_DAY_RECHARGE_RESP, onCumulativeDailyRechargeResp);

        PrireLin.Managers.ProtocolManager.instance.AddProtocolListent((int)ProtocolEnum.LOGIN_ACTIVITY_GET_RESP, _OnGetLoginActivityResp);
        PrireLin.Managers.ProtocolManager.instance.AddProtocolListent((int)ProtocolEnum.LOGIN_ACTIVITY_UPDATE_RESP, _OnUpdateLoginActivityResp);

        PrireLin.Managers.ProtocolManager.instance.AddProtocolListent((int)ProtocolEnum.FIND_TREASURE_RESP, _OnFindTreasureResp);
        PrireLin.Managers.ProtocolManager.instance.AddProtocolListent((int)ProtocolEnum.TREASURE_REWARD_RESP, _OnTreasureRewardResp);


        //圣诞节
        PrireLin.Managers.ProtocolManager.instance.AddProtocolListent((int)ProtocolEnum.MANEKINEKO_INFO_RESP, OnGetManekiNekoResp);
        PrireLin.Managers.ProtocolManager.instance.AddProtocolListent((int)ProtocolEnum.MANEKINEKO_PLAY_RESP, OnGetPlayResp);
        PrireLin.Managers.ProtocolManager.instance.AddProtocolListent((int)ProtocolEnum.MANEKINEKO_REWARD_RESP, OnGetRewardResp);

        PrireLin.Managers.ProtocolManager.instance.AddProtocolListent((int)ProtocolEnum.WHEELGOLD_RECHARGE_INFO_RESP, UpdateDiamondWheelInfo);
        PrireLin.Managers.ProtocolManager.instance.AddProtocolListent((int)ProtocolEnum.WHEELGOLD_RECHARGE_BEST_RESP, GetDiamondWheelPlayerInfo);

        // Game events drive refreshes. SCENE_ENTERED and update_gift_list call UpdateAll.
        // GET_HERO_INFO refreshes on a level change and sends the one-time open-activity request.
        // BACKPACK_UPDATE recomputes the treasure-map red point.
        PrireLin.Managers.EventManager.instance.AddEventListener(PrireLin.Managers.EventManager.instance, "FIRST_ENTER_MAP", FirstLoad);
        PrireLin.Managers.EventManager.instance.AddEventListener(PrireLin.Managers.EventManager.instance, "SCENE_ENTERED", FirstEnterMap);
        PrireLin.Managers.EventManager.instance.AddEventListener(PrireLin.Managers.EventManager.instance, "GET_HERO_INFO", UpdatePlayerInfo);
        PrireLin.Managers.EventManager.instance.AddEventListener(PrireLin.Managers.EventManager.instance, "update_gift_list", UpdateGiftList);
        PrireLin.Managers.EventManager.instance.AddEventListener(PrireLin.Managers.EventManager.instance, "BACKPACK_UPDATE", OnBackpackChange);

        // Both last-activity views start hidden. OnGetDailyRechargeResp and
        // OnGetWeeklyRankInfoResp switch their keys to true when matching data arrives.
        LastActivityComPanel.SetKey("UI/Prefab/LastActivity/DailyFirstRechargeView", false);
        LastActivityComPanel.SetKey("UI/Prefab/LastActivity/WeeklyRechargeView", false);

        // No responses have arrived yet at this point, so the initial guild-activity red point
        // computed inside this call is 0.
        RegiestRedPointNode();
    }

    /// <summary>
    /// Guards SendMessageIntoTheGame so that GetOpenInfo is sent only on the first call.
    /// </summary>
    private bool isFirst = true;
    /// <summary>
    /// Runs on the FIRST_ENTER_MAP event and asks RewardManager for the diamond-wheel best-recharge
    /// data.
    /// </summary>
    public void FirstLoad(params object[] args) {
        ManagerTemplate<RewardManager>.instance.GetQianZuanWheelingGoldRechargeBestRep();
    }

    /// <summary>
    /// Registers a level-change notification named UPDATE_PLAYER_INFO with PlayerManager. This is a
    /// public method, so the registration happens only when something calls it.
    /// </summary>
    public void registerGameEventNotify() {
        GameEventNeedNotify e = new GameEventNeedNotify(this, "UPDATE_PLAYER_INFO");
        e.addIntProp(PlayerProperty.IntPropertyUpdateType.lv);
        ManagerTemplate<PlayerManager>.instance.addGameEventNotify(e);
    }

    /// <summary>
    /// Called on every GET_HERO_INFO event through UpdatePlayerInfo. The flag makes the
    /// open-activity request with id 1001 go out once per manager lifetime.
    /// </summary>
    void SendMessageIntoTheGame() {
        if (isFirst) {
            GetOpenInfo(1001);
        }
        isFirst = false;
    }

    /// <summary>
    /// Unregisters the protocol and event listeners listed here. It also takes UpdateAll's pending
    /// refresh off the tick list.
    /// </summary>
    protected override void OnDispose() {
        PrireLin.Managers.ProtocolManager.instance.RemoveProtocolListent((int)ProtocolEnum.ACTIVITYS_INFO_RESP, ActivitysInfoResp);
        PrireLin.Managers.ProtocolManager.instance.RemoveProtocolListent((int)ProtocolEnum.ACCUMULATION_RECHARGE_RESQ, AccmulationRechargeResp);
        PrireLin.Managers.ProtocolManager.instance.RemoveProtocolListent((int)ProtocolEnum.CARD_INFO_RESQ_GET, CardInfoResp);
        PrireLin.Managers.ProtocolManager.instance.RemoveProtocolListent((int)ProtocolEnum.OPEN_SERVER_ACTIVITY_RESP, _OpenServiceResp);
        PrireLin.Managers.ProtocolManager.instance.RemoveProtocolListent((int)ProtocolEnum.REQ_TIMELY_RECHARGE_RESP, _ContinueRechargeResp);
        PrireLin.Managers.ProtocolManager.instance.RemoveProtocolListent((int)ProtocolEnum.CUMULATIVERECHARGECONSUMERESP, OnAccumulationActivityResp);
        PrireLin.Managers.ProtocolManager.instance.RemoveProtocolListent((int)ProtocolEnum.NEWCHERGERP, NewRechargeInfo);
        PrireLin.Managers.ProtocolManager.instance.RemoveProtocolListent((int)ProtocolEnum.CUMULATIVERECHARGECONSUMEINFO, NewCumulativeConsume);
        PrireLin.Managers.ProtocolManager.instance.RemoveProtocolListent((int)ProtocolEnum.KILL_BOSS_INFO, OnGetKillBossResp);
        PrireLin.Managers.ProtocolManager.instance.RemoveProtocolListent((int)ProtocolEnum.GET_DAILY_RECHARGERESP, OnGetDailyRechargeResp);
        PrireLin.Managers.ProtocolManager.instance.RemoveProtocolListent((int)ProtocolEnum.GET_SINGLE_RECHARGE_RANKRESP, OnGetSingleRechargeResp);
        PrireLin.Managers.ProtocolManager.instance.RemoveProtocolListent((int)ProtocolEnum.GET_WEEKLY_RANKRESP, OnGetWeeklyRankInfoResp);
        PrireLin.Managers.ProtocolManager.instance.RemoveProtocolListent((int)ProtocolEnum.TIME_ACTIVITY_BASE_INFO_RESP, OnGetAllTimeActInfoResp);
        PrireLin.Managers.ProtocolManager.instance.RemoveProtocolListent((int)ProtocolEnum.TIME_ACTIVITY_GUILD_RANK_RESP, OnGetGuildRankInfoResp);
        PrireLin.Managers.ProtocolManager.instance.RemoveProtocolListent((int)ProtocolEnum.TIME_ACTIVITY_GUILD_POWER_RANK_RESP, OnGetGuildPowerInfoResp);
        PrireLin.Managers.ProtocolManager.instance.RemoveProtocolListent((int)ProtocolEnum.GUILD_PK_ACTIVITY_INFO_RESP, OnGetGuildPKActInfoResp);
        PrireLin.Managers.ProtocolManager.instance.RemoveProtocolListent((int)ProtocolEnum.TEAMWORK_ACTIVITY_INFO_RESP, OnTeamworkActInfoResp);
        PrireLin.Managers.ProtocolManager.instance.RemoveProtocolListent((int)ProtocolEnum.OPENSERVERINVESTRESP, OnInvestActivityStateResp);
        PrireLin.Managers.ProtocolManager.instance.RemoveProtocolListent((int)ProtocolEnum.OPENSERVERINVESTSTATE, OnMyInvestStateResp);
        PrireLin.Managers.ProtocolManager.instance.RemoveProtocolListent((int)ProtocolEnum.OPENSERVERINVESTRANK, OnInvestRankResp);
        PrireLin.Managers.ProtocolManager.instance.RemoveProtocolListent((int)ProtocolEnum.MERGE_EXP_STATE_RESP, MergeExpRespCom);
        PrireLin.Managers.ProtocolManager.instance.RemoveProtocolListent((int)ProtocolEnum.FIND_BACK_RESOURCE_RESP, OnFindBackResp);
        PrireLin.Managers.ProtocolManager.instance.RemoveProtocolListent((int)ProtocolEnum.BREAK_EGG_TIMES, updateBreakEggTimes);
        PrireLin.Managers.ProtocolManager.instance.RemoveProtocolListent((int)ProtocolEnum.PEOPLE_BUY_INFO_RESP, OnPeopleBuyInfoResp);
        PrireLin.Managers.ProtocolManager.instance.RemoveProtocolListent((int)ProtocolEnum.CUMULATIVE_DAY_RECHARGE_RESP, onCumulativeDailyRechargeResp);
        PrireLin.Managers.ProtocolManager.instance.RemoveProtocolListent((int)ProtocolEnum.LOGIN_ACTIVITY_GET_RESP, _OnGetLoginActivityResp);
        PrireLin.Managers.ProtocolManager.instance.RemoveProtocolListent((int)ProtocolEnum.LOGIN_ACTIVITY_UPDATE_RESP, _OnUpdateLoginActivityResp);
        PrireLin.Managers.ProtocolManager.instance.RemoveProtocolListent((int)ProtocolEnum.FIND_TREASURE_RESP, _OnFindTreasureResp);
        PrireLin.Managers.ProtocolManager.instance.RemoveProtocolListent((int)ProtocolEnum.TREASURE_REWARD_RESP, _OnTreasureRewardResp);
        PrireLin.Managers.ProtocolManager.instance.RemoveProtocolListent((int)ProtocolEnum.MANEKINEKO_INFO_RESP, OnGetManekiNekoResp);
        PrireLin.Managers.ProtocolManager.instance.RemoveProtocolListent((int)ProtocolEnum.MANEKINEKO_PLAY_RESP, OnGetPlayResp);
        PrireLin.Managers.ProtocolManager.instance.RemoveProtocolListent((int)ProtocolEnum.MANEKINEKO_REWARD_RESP, OnGetRewardResp);
        PrireLin.Managers.ProtocolManager.instance.RemoveProtocolListent((int)ProtocolEnum.WHEELGOLD_RECHARGE_INFO_RESP, UpdateDiamondWheelInfo);
        PrireLin.Managers.ProtocolManager.instance.RemoveProtocolListent((int)ProtocolEnum.WHEELGOLD_RECHARGE_BEST_RESP, GetDiamondWheelPlayerInfo);

        PrireLin.Managers.EventManager.instance.RemoveEventListener(PrireLin.Managers.EventManager.instance, "SCENE_ENTERED", FirstEnterMap);
        PrireLin.Managers.EventManager.instance.RemoveEventListener(PrireLin.Managers.EventManager.instance, "GET_HERO_INFO", UpdatePlayerInfo);
        PrireLin.Managers.EventManager.instance.RemoveEventListener(PrireLin.Managers.EventManager.instance, "update_gift_list", UpdateGiftList);
        PrireLin.Managers.EventManager.instance.RemoveEventListener(PrireLin.Managers.EventManager.instance, "BACKPACK_UPDATE", OnBackpackChange);
        PrireLin.Managers.EventManager.instance.RemoveEventListener(PrireLin.Managers.EventManager.instance, "FIRST_ENTER_MAP", FirstLoad);

        // delayRun is non-null only while UpdateAll's refresh is pending. Removing it from the
        // tick list and nulling it mirrors what the callback does when it fires.
        if (delayRun != null) {
            PrireLin.ZALMERIOBaseEngine.RemoveTickObject(delayRun);
            delayRun = null;
        }
    }




    #region 时间活动部分


    /// <summary>
    /// Latest TimeActivityInfoResp for each time-activity id. OnGetAllTimeActInfoResp writes it,
    /// and the getTimeActivityResp and GetAllTimeActivityResp lookups read it.
    /// </summary>
    private Dictionary<int, NetProtocol.TimeActivityInfoResp> AllTimeActivityRespDictionary = new Dictionary<int, NetProtocol.TimeActivityInfoResp>();
    /// <summary>
    /// Views bound to a time-activity id through SetActivityViewDataBundle. OnGetAllTimeActInfoResp
    /// pushes each new packet to the bound view when that view is active.
    /// </summary>
    public Dictionary<int, UIViewBase> AllTimeActivityUIViewBaseDictionary = new Dictionary<int, UIViewBase>();

	//开服活动

    /// <summary>
    /// 公会信息
    /// </summary>
    public NetProtocol.TimeActivityGuildRankInfoResp nGuildRankInfoResp;
    /// <summary>
    /// 投资开服活动
    /// </summary>
    private NetProtocol.OpenServerInvestGlobalStateResp investGlobalStateResp;
    private NetProtocol.OpenServerInvestStateResp investStateResp;
    private NetProtocol.OpenServerInvestRankResp investRankResp;

    /// <summary>
    /// Most recent time-activity packet of any id. setTimeActivityShine computes its red point from
    /// this one packet only.
    /// </summary>
    private NetProtocol.TimeActivityInfoResp _Fxresp;

    /// <summary>
    /// 投资
    /// </summary>
    /// <param name="gold"></param>
    public void InvestGold(int gold) {
        // Builds an OpenServerInvestReq with num set to the gold amount and sends it. The method
        // changes no local state.
        NetProtocol.OpenServerInvestReq req = new NetProtocol.OpenServerInvestReq();
        req.num = gold;
        PrireLin.Managers.ProtocolManager.instance.SendMessage(CommandCode.OPEN_SERVER_INVEST_REQ, req);
    }

    /// <summary>
    /// Replays cached invest data into the panel, for example when it opens after the responses
    /// have arrived. Each cached response goes back through its own handler, wrapped as {0, resp}
    /// to match the handler argument layout.
    /// </summary>
    public void UpdateInvestView() {
        if (GetAllTimeActivityResp(2) != null) {
            OnUpdateInvestTitle();
        }
        if (investGlobalStateResp != null) {
            // The leading 0 fills the result-code slot; these handlers read only args[1].
            OnInvestActivityStateResp(new object[] { 0, investGlobalStateResp });
        }
        if (investStateResp != null) {
            OnMyInvestStateResp(new object[] { 0, investStateResp });
        }
        if (investRankResp != null) {
            OnInvestRankResp(new object[] { 0, investRankResp });
        }
    }

    /// <summary>
    /// Pushes the time-activity packet for id 2 to GoldInvestmentView as its title data. It does
    /// nothing while OpenServiceComPanel is not open.
    /// </summary>
    void OnUpdateInvestTitle() {
        NetProtocol.TimeActivityInfoResp resp = GetAllTimeActivityResp(2);
        global::OpenServiceComPanel panel = ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/ExcitingAct/OpenServiceComPanel") as global::OpenServiceComPanel;
        if (panel == null)
            return;
        panel.UpdatePart<GoldInvestmentView>(new object[] { GoldInvestmentView.UpdateType.Title, resp });
    }

    #region 新找回
    public NetProtocol.PlayerStartHangResp playerStartHangResp;
    public NetProtocol.PlayerFindBackInfoResp findBackInfoResp;
    /// <summary>
    /// 经验找回挂机状态
    /// </summary>
    /// <param name="args"></param>
    void OnFindBackStateResp(params object[] args) {
        // Stores the hang state and pushes it to ExpFindView when the daily panel is open. The
        // PureMVC notification goes out whether or not the panel exists.
        playerStartHangResp = args[1] as NetProtocol.PlayerStartHangResp;
        global::DailyActivityView DailyPanel = (global::DailyActivityView)ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/DailyActivity/DailyActivityPanel");
        if (DailyPanel) DailyPanel.UpdatePart<ExpFindView>(new object[] { ExpFindView.UpdateType.State, playerStartHangResp });

        PureMVC.Patterns.Facade.Instance.SendNotification("UPDATE_EXP_FIND_VIEW");
    }
    /// <summary>
    /// The entry with id 0 updates ExpFindView and the DD_EXP_FIND red point. Every other id is
    /// handled as a resource entry, refreshed as a whole through ResourceFindView and the
    /// DD_RES_FIND red point.
    /// </summary>
    void OnFindBackResp(params object[] args) {
        findBackInfoResp = args[1] as NetProtocol.PlayerFindBackInfoResp;
        global::DailyActivityView DailyPanel = (global::DailyActivityView)ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/DailyActivity/DailyActivityPanel");
        foreach (NetProtocol.IdReward item in findBackInfoResp.id_reward) {
            if (item.id == 0) {
                if (DailyPanel) DailyPanel.UpdatePart<ExpFindView>(new object[] { ExpFindView.UpdateType.Update, item });
                
                PureMVC.Patterns.Facade.Instance.SendNotification("UPDATE_EXP_FIND_VIEW");
                UpdateShineFor_EXP_FIND();
            }
        }
        if (DailyPanel) DailyPanel.UpdatePart<ResourceFindView>(new object[] { });
        UpdateShineFor_RES_FIND();
    }
    /// <summary>
    /// Returns the first id_reward entry whose id matches. It returns null before any find-back
    /// response has arrived.
    /// </summary>
    public NetProtocol.IdReward GetFindBackInfoById(int id) {
        if (findBackInfoResp == null)
            return null;
        foreach (NetProtocol.IdReward item in findBackInfoResp.id_reward) {
            if (item.id == id) {
                return item;
            }
        }
        return null;
    }
    #endregion
    /// <summary>
    /// Each invest handler caches its packet before touching the panel, so UpdateInvestView can
    /// replay it later even if the panel was closed when the packet arrived.
    /// </summary>
    void OnInvestActivityStateResp(params object[] args) {
        investGlobalStateResp = args[1] as NetProtocol.OpenServerInvestGlobalStateResp;

        global::OpenServiceComPanel panel = ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/ExcitingAct/OpenServiceComPanel") as global::OpenServiceComPanel;
        if (panel == null)
            return;
        panel.UpdatePart<GoldInvestmentView>(new object[] { GoldInvestmentView.UpdateType.State, investGlobalStateResp });
    }



    /// <summary>
    /// 投资信息
    /// </summary>
    /// <param name="args"></param>
    void OnMyInvestStateResp(params object[] args) {
        investStateResp = args[1] as NetProtocol.OpenServerInvestStateResp;

        global::OpenServiceComPanel panel = ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/ExcitingAct/OpenServiceComPanel") as global::OpenServiceComPanel;
        if (panel == null)
            return;

        panel.UpdatePart<GoldInvestmentView>(new object[] { GoldInvestmentView.UpdateType.Info, investStateResp });
    }
    /// <summary>
    /// 排名信息
    /// </summary>
    /// <param name="args"></param>
    void OnInvestRankResp(params object[] args) {
        investRankResp = args[1] as NetProtocol.OpenServerInvestRankResp;
        global::OpenServiceComPanel panel = ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/ExcitingAct/OpenServiceComPanel") as global::OpenServiceComPanel;
        if (panel == null)
            return;
        panel.UpdatePart<GoldInvestmentView>(new object[] { GoldInvestmentView.UpdateType.Rank, investRankResp });
    }

    #region 团战
    /// <summary>
    /// 团战信息
    /// </summary>
    /// <param name="args"></param>
    void OnTeamworkActInfoResp(params object[] args) {
        // A failed cast leaves the field null and skips the red-point update.
        nTeamworkActResp = args[1] as NetProtocol.TeamworkActResp;
        if (nTeamworkActResp == null)
            return;

        SetShineForGuildAct();
    }

    #endregion

    #region 合并经验活动
    /// <summary>
    /// 合并经验
    /// </summary>
    /// <param name="args"></param>
    void MergeExpRespCom(params object[] args) {
        nMergeExpResp = args[1] as NetProtocol.MergeExpStateResp;
    }
    #endregion

    #region 公会战信息
    /// <summary>
    /// 公会战信息
    /// </summary>
    /// <param name="args"></param>
    void OnGetGuildPKActInfoResp(params object[] args) {
        nGuildPkInfoResp = args[1] as NetProtocol.GuildPkActivityInfoResp;
    }
    #endregion


    /// <summary>
    /// 超级boss信息
    /// </summary>

    void OnGetKillBossResp(params object[] args) {
        // Caches the packet, lets an open BossActView redraw, then recomputes the red point. A
        // non-null packet makes UpdateRed run with isTure true, which turns the "not every entry
        // finished" case into 0.
        mKillBossInfoResp = args[1] as NetProtocol.KillBossActivityInfoResp;
        var BossActViews = (BossActView)ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/Activity/BossAct/BossActView");
        if (BossActViews != null)
            BossActViews.UpdateDataPlane();
        bool isTure = false;
        if (mKillBossInfoResp != null)
            isTure = true;

        UpdateRed(isTure);

        ManagerTemplate<MountManager>.instance.UpdateShine_FeedBack(false);
    }
    /// <summary>
    /// 日充值信息
    /// </summary>
    void OnGetDailyRechargeResp(params object[] args) {
        // Cleared first, so a response with no claimable first or second reward turns the flag off
        // again.
        isDailyFristRecharge = false;
        nDailyChargeResp = args[1] as NetProtocol.DayChargeActivityInfoResp;

        if (nDailyChargeResp != null) {
            var infos = nDailyChargeResp.continue_recharge_info;
            for (int i = 0; i < infos.Length; i++) {
                // The first entry in either state shows the daily first-recharge view and
                // refreshes its gold red point. Later entries are not inspected.
                if (infos[i].a_state == (int)DayChargeActivitystate.FirstReward || infos[i].a_state == (int)DayChargeActivitystate.SecondReward) {
                    isDailyFristRecharge = true;
                    LastActivityComPanel.SetKey("UI/Prefab/LastActivity/DailyFirstRechargeView", true);
                    RedPointForGoldAct((int)ActiveType.RechargeForDay);
                    break;
                }
            }
        }

    }
    /// <summary>
    /// 单笔充值信息
    /// </summary>
    void OnGetSingleRechargeResp(params object[] args) {
        // Caches the packet and leaves the red-point calculation to SingleRechargeLogic.
        nSingleChargeResp = args[1] as NetProtocol.SingleChargeActivityInfoResp;
        SingleRechargeLogic.UpdateRedPoint();
    }

    /// <summary>
    /// type selects the week. OnGetWeeklyRankInfoResp stores 0 as the current week and 1 as the
    /// previous one.
    /// </summary>
    public void WeeklyInfoReQ(byte type) {
        NetProtocol.WeekChargeRankReq req = new NetProtocol.WeekChargeRankReq();
        req.type = type;
        PrireLin.Managers.ProtocolManager.instance.SendMessage((int)ProtocolEnum.GET_WEEKLY_RANKREQ, req);
    }
    /// <summary>
    /// 周榜周消费信息
    /// </summary>
    /// <param name="args"></param>
    void OnGetWeeklyRankInfoResp(params object[] args) {
        // Each type-0 reply stores the current week, shows the weekly view and immediately
        // requests type 1, so one current-week reply always leads to one previous-week request.
        // Types other than 0 and 1 are ignored.
        NetProtocol.WeekChargeRankResp packet = args[1] as NetProtocol.WeekChargeRankResp;
        if (packet == null)
            return;
        if (packet.type == 0) {
            nWeeklyChargeResp_Now = packet;
            LastActivityComPanel.SetKey("UI/Prefab/LastActivity/WeeklyRechargeView", true);
            //这里是为了拿到上周的数据
            WeeklyInfoReQ(1);
        } else if (packet.type == 1) {
            nWeeklChargeResp_Bef = packet;
        }
    }
    /// <summary>
    /// Accumulation-activity responses keyed by their type field. The notice, active-state and
    /// shine methods read key 2 as recharge and key 3 as consume.
    /// </summary>
    public Dictionary<int, NetProtocol.AccumulationActivityResp> accumulativeActRespDic = new Dictionary<int, NetProtocol.AccumulationActivityResp>();
    /// <summary>
    /// Binds a view to a time-activity id when type is "add"; any other string unbinds it. Adding
    /// to an id that is already bound logs an error and replaces the old view.
    /// </summary>
    public void SetActivityViewDataBundle(int activityID, UIViewBase view, string type = "add") {
        if (type == "add") {
            if (AllTimeActivityUIViewBaseDictionary.ContainsKey(activityID)) {
                //这是覆盖的操作
                JZLog.LogError("Error!!!!!!!!  activity  bundled view will be replaced!!     AllTimeActivityUIViewBaseDictionary has contains view with activityid: " + activityID, string.Empty);
                AllTimeActivityUIViewBaseDictionary[activityID] = view;
            } else {
                AllTimeActivityUIViewBaseDictionary.Add(activityID, view);
            }
        } else {
            if (AllTimeActivityUIViewBaseDictionary.ContainsKey(activityID)) {
                AllTimeActivityUIViewBaseDictionary.Remove(activityID);
            }
        }
    }
    /// <summary>
    /// Stores the packet under its activity id and requests a fresh guild rank list. It then pushes
    /// the data to a bound view that is active in the hierarchy, refreshes several red points, and
    /// broadcasts two events.
    /// </summary>
    private void OnGetAllTimeActInfoResp(params object[] args) {
        NetProtocol.TimeActivityInfoResp packet = args[1] as NetProtocol.TimeActivityInfoResp;
        _Fxresp = packet;

        // Overwriting by id keeps one packet per activity, while _Fxresp keeps only the latest
        // packet overall.
        AllTimeActivityRespDictionary[packet.time_act_info.id] = packet;

        // Sent for every time-activity packet, whatever its id. The reply is cached in
        // nGuildRankInfoResp.
        GetGuildRankinfoReQ();

        if (AllTimeActivityUIViewBaseDictionary.ContainsKey(packet.time_act_info.id)) {
            UIViewBase viewBase = AllTimeActivityUIViewBaseDictionary[packet.time_act_info.id];
            if (viewBase != null && viewBase.gameObject.activeInHierarchy) {
                viewBase.BaseUpdateData(packet);
            }
        }
        // Id 4 is also cached as nGuildBossActResp, whose reward statuses feed the guild-activity
        // red point.
        if (packet.time_act_info.id == 4) {
            nGuildBossActResp = packet;
            SetShineForGuildAct();
        }
        setTimeActivityShine();
        FestivalActivityLogic.UpdatePeopleBuyActivityRedPoint();//更新一下全民抢购的红点
        FestivalActivityLogic.ShowLoginRedPoint();

        PrireLin.Managers.EventManager.instance.DispatchEvent(ManagerTemplate<NewActivityManager>.instance, "EVENT_UPDATE_FUNCTION_OPEN_STATE");//点亮开服活动的红点
        PrireLin.Managers.EventManager.instance.DispatchEvent(ManagerTemplate<NewActivityManager>.instance, "EVENT_UPDATE_TIME_ACTIVITY");
    }
    /// <summary>
    /// Finds a stored packet whose config row has both the given type and subType. Packets without
    /// a config row are skipped. If several packets match, the one returned depends on the
    /// dictionary's enumeration order.
    /// </summary>
    public NetProtocol.TimeActivityInfoResp getTimeActivityResp(int Type, int SubType) {
        foreach (var v in AllTimeActivityRespDictionary) {
            NetProtocol.TimeActivityInfoResp packet = v.Value;
            int id = packet.time_act_info.id;
            Config.CfgActivityActivityData data = GetTimeActConfigByID(id);
            if (data != null && data.type == Type && data.subType == SubType) {
                return packet;
            }
        }
        return null;
    }

    /// <summary>
    /// Same search, but it matches on subType alone, so activities of different types that share a
    /// subType can shadow each other.
    /// </summary>
    public NetProtocol.TimeActivityInfoResp getTimeActivityResp(int SubType) {
        foreach (var v in AllTimeActivityRespDictionary) {
            NetProtocol.TimeActivityInfoResp packet = v.Value;
            int id = packet.time_act_info.id;
            Config.CfgActivityActivityData data = GetTimeActConfigByID(id);
            if (data != null && data.subType == SubType) {
                return packet;
            }
        }
        return null;
    }

    public NetProtocol.TimeActivityInfoResp GetAllTimeActivityResp(int act_id) {
        if (AllTimeActivityRespDictionary.ContainsKey(act_id)) {
            return AllTimeActivityRespDictionary[act_id];
        }
        return null;
    }
    /// <summary>
    /// Only status 2 counts as open. A missing packet or any other status reports the activity as
    /// closed.
    /// </summary>
    public bool ActivityIsClosed(int actId) {
        var resp = GetAllTimeActivityResp(actId);
        if (resp == null || resp.time_act_info.status != 2) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 盟战公会榜
    /// </summary>
    /// <param name="args"></param>
    private void OnGetGuildRankInfoResp(params object[] args) {
        nGuildRankInfoResp = args[1] as NetProtocol.TimeActivityGuildRankInfoResp;
    }
    /// <summary>
    /// 狂暴公会战力榜
    /// </summary>
    /// <param name="args"></param>
    private void OnGetGuildPowerInfoResp(params object[] args) {
        nGuildPowerActResp = args[1] as NetProtocol.TimeActivityGuildPowerRankInfoResp;
    }

    /// <summary>
    /// Both rank requests carry no body. OnGetGuildRankInfoResp and OnGetGuildPowerInfoResp cache
    /// their replies.
    /// </summary>
    public void GetGuildRankinfoReQ() {
        PrireLin.Managers.ProtocolManager.instance.SendMessage((int)ProtocolEnum.TIME_ACTIVITY_GUILD_RANK_REQ, null);
    }
    public void GetGuildPowerinfoReQ() {
        PrireLin.Managers.ProtocolManager.instance.SendMessage((int)ProtocolEnum.TIME_ACTIVITY_GUILD_POWER_RANK_REQ, null);
    }


    /// <summary>
    /// Only the RechargeForDay index is handled. The count is 0 or 1, because the loop stops at the
    /// first entry whose p_state is Efficacious.
    /// </summary>
    public void RedPointForGoldAct(byte index) {
        if (index == (byte)ActiveType.RechargeForDay) {
            int redCount = 0;
            if (nDailyChargeResp != null) {
                foreach (var v in nDailyChargeResp.continue_recharge_info) {
                    if (v.p_state == (int)TimeActivityUnitState.Efficacious) {
                        redCount += 1;
                        break;
                    }
                }
            }

            ManagerTemplate<RedPointManager>.instance.updateRedPoint("DAILY_RECHARGE_GOLD", redCount);
        }
    }

    /// <summary>
    /// Registers each ActivityType's NEW_ACTIVITY key together with "FunctionUnit58", then computes
    /// initial values.
    /// </summary>
    void RegiestRedPointNode() {
        var manager = ManagerTemplate<RedPointManager>.instance;
        manager.regiestRedPoint("NEW_ACTIVITY" + (int)ActivityType.GrowUp, null, "FunctionUnit" + 58, false);
        manager.regiestRedPoint("NEW_ACTIVITY" + (int)ActivityType.FirstRecharge, null, "FunctionUnit" + 58, false);
        manager.regiestRedPoint("NEW_ACTIVITY" + (int)ActivityType.Invent, null, "FunctionUnit" + 58, false);
        manager.regiestRedPoint("NEW_ACTIVITY" + (int)ActivityType.Wing, null, "FunctionUnit" + 58, false);
        manager.regiestRedPoint("NEW_ACTIVITY" + (int)ActivityType.Recharge, null, "FunctionUnit" + 58, false);
        manager.regiestRedPoint("NEW_ACTIVITY" + (int)ActivityType.ContinueRecharge, null, "FunctionUnit" + 58, false);
        manager.regiestRedPoint("NEW_ACTIVITY" + (int)ActivityType.AccumulativeRechargeAct, null, "FunctionUnit" + 58, false);
        manager.regiestRedPoint("NEW_ACTIVITY" + (int)ActivityType.AccumulativeConsumeAct, null, "FunctionUnit" + 58, false);
        manager.regiestRedPoint("NEW_ACTIVITY" + (int)ActivityType.OpenServerIn7Days, null, "FunctionUnit" + 58, false);
        manager.regiestRedPoint("NEW_ACTIVITY" + (int)ActivityType.GuildActivity, null, "FunctionUnit" + 58, false);
        manager.regiestRedPoint("NEW_ACTIVITY" + (int)ActivityType.LoginActivity, null, "FunctionUnit" + 58, false);//登录活动
        _UpdateRedPoint();
    }

    /// <summary>
    /// Only the guild-activity key is recomputed here.
    /// </summary>
    private void _UpdateRedPoint() {
        _UpdateGuildActivityRedPoint();
    }

    /// <summary>
    /// 公会活动红点
    /// </summary>
    private void _UpdateGuildActivityRedPoint() {
        // Unlike most counters here, this one is not capped. Every teamwork act with p_state
        // Efficacious and every guild-boss reward with status Efficacious adds one, so two
        // claimable teamwork acts and one boss reward give 3.
        int redCount = 0;
        if(nTeamworkActResp != null) {
            foreach(NetProtocol.ActInfo info in nTeamworkActResp.act_info) {
                if(info.p_state == (int)TimeActivityUnitState.Efficacious) {
                    redCount++;
                }
            }
        }
        if(nGuildBossActResp != null) {
            foreach(NetProtocol.TimeActivityReward info in nGuildBossActResp.time_act_info.rewards) {
                if(info.status == (int)TimeActivityUnitState.Efficacious) {
                    redCount++;
                }
            }
        }
        ManagerTemplate<RedPointManager>.instance.updateRedPoint("NEW_ACTIVITY" + (int)ActivityType.GuildActivity, redCount);
    }


    #endregion

    #region 获取策划表中的数据
    /// <summary>
    /// Caches the continue-recharge state and refreshes only that tab.
    /// </summary>
    void _ContinueRechargeResp(params object[] args) {
        continueRechargeResp = args[1] as NetProtocol.GetContinueRechargeResp;
        List<ActivityType> type = new List<ActivityType>();
        type.Add(ActivityType.ContinueRecharge);
        UpdateView(type);

    }

    /// <summary>
    /// 全民抢购信息
    /// </summary>
    /// <param name="args"></param>
    void OnPeopleBuyInfoResp(params object[] args) {
        peopleBuyInfoResp = args[1] as NetProtocol.PeopleBuyInfoResp;
    }
    void onCumulativeDailyRechargeResp(params object[] args) {
        // Ignores a null or short argument array and any non-zero result code.
        if (args != null && args.Length > 1 && (int)args[0] == 0) {
            cumulativeDayRechargeResp = args[1] as NetProtocol.CumulativeDayRechargeResp;
        }
    }

    /// <summary>
    /// Stores the packet under its type, then refreshes the matching tab: type 3 maps to
    /// AccumulativeConsumeAct and any other type to AccumulativeRechargeAct. The OS_JJ red points
    /// and the consume event follow.
    /// </summary>
    void OnAccumulationActivityResp(params object[] args) {
        NetProtocol.AccumulationActivityResp resp = args[1] as NetProtocol.AccumulationActivityResp;
        accumulativeActRespDic[resp.type] = resp;

        List<ActivityType> ts = new List<ActivityType>();
        if (resp.type == 3) {
            ts.Add(ActivityType.AccumulativeConsumeAct);
        } else {
            ts.Add(ActivityType.AccumulativeRechargeAct);
        }
        UpdateView(ts);
        UpdateShineForJJ();

        PrireLin.Managers.EventManager.instance.DispatchEvent(ManagerTemplate<NewActivityManager>.instance, EVENT_ACCULATED_CONSUME_ACTIVITY_UPDATED);
    }

    /// <summary>
    /// Lets a FestivalViewPanel inside the open OpenServiceComPanel redraw its shine. It then
    /// raises OS_FESTIVAL_ACT when either cumulative info has a claimable reward. This method only
    /// ever sets that point to 1.
    /// </summary>
    public void UpdateShineForNewFestival() {
        var comp = ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/ExcitingAct/OpenServiceComPanel") as global::OpenServiceComPanel;
        if (comp != null) {
            var v = comp.GetComponentInChildren<FestivalViewPanel>();
            if (v) {
                v.UpdateShine();
            }
        }

        if (isHaveNewRechargeRed() || isHaveNewCostRed())
            ManagerTemplate<RedPointManager>.instance.updateRedPoint("OS_FESTIVAL_ACT", 1);

    }

    /// <summary>
    /// Each OS_JJ point is 0 or 1. A point is updated only after the matching type has been
    /// received: 2 for recharge, 3 for consume.
    /// </summary>
    public void UpdateShineForJJ() {
        if (accumulativeActRespDic.ContainsKey(2)) {
            var recharge = accumulativeActRespDic[2];
            int redCount = 0;
            for (int i = 0; i < recharge.rewards.Length; i++) {
                if (recharge.rewards[i].status == (int)TimeActivityUnitState.Efficacious) {
                    redCount += 1;
                    break;
                }
            }

            ManagerTemplate<RedPointManager>.instance.updateRedPoint("OS_JJ_RECHARGE", redCount);
        }

        if (accumulativeActRespDic.ContainsKey(3)) {
            var recharge = accumulativeActRespDic[3];
            int redCount = 0;
            for (int i = 0; i < recharge.rewards.Length; i++) {
                if (recharge.rewards[i].status == (int)TimeActivityUnitState.Efficacious) {
                    redCount += 1;
                    break;
                }
            }

            ManagerTemplate<RedPointManager>.instance.updateRedPoint("OS_JJ_COST", redCount);
        }

    }

    /// <summary>
    /// True when the type-2 cumulative info has at least one reward in ActState.Reward, and false
    /// when no type-2 info is stored. isHaveNewCostRed does the same for type 3.
    /// </summary>
    public bool isHaveNewRechargeRed() {
        bool returnVue = false;
        if (nCumulativeRechargeConsumeInfoResp.ContainsKey(2)) {
            NetProtocol.CumulativeRechargeConsumeInfo info = nCumulativeRechargeConsumeInfoResp[2];
            int redCount = 0;
            for (int i = 0; i < info.rewards.Length; i++) {
                if (info.rewards[i].status == (int)ActState.Reward) {
                    redCount += 1;
                    break;
                }
            }
            if (redCount > 0) {
                returnVue = true;
            }
        }
        return returnVue;
    }
    public bool isHaveNewCostRed() {
        bool returnVue = false;
        if (nCumulativeRechargeConsumeInfoResp.ContainsKey(3)) {
            NetProtocol.CumulativeRechargeConsumeInfo info = nCumulativeRechargeConsumeInfoResp[3];
            int redCount = 0;
            for (int i = 0; i < info.rewards.Length; i++) {
                if (info.rewards[i].status == (int)ActState.Reward) {
                    redCount += 1;
                    break;
                }
            }
            if (redCount > 0) {
                returnVue = true;
            }
        }
        return returnVue;
    }
    /// <summary>
    /// These lookups return the first row with the given id, or null when none matches. They
    /// dereference their tables without a null check.
    /// </summary>
    public Config.CfgExhangePeopleBuy getCfgExchangePeopleBuy(int index) {
        return dataExhangePeopleBuyTbl.data.Find(e => e.id == index);
    }
    public Config.CfgPeopleBuy getCfgPeopleBuy(int index) {
        return dataPeopleBuyTbl.data.Find(e => e.id == index);
    }
    public Config.RechargeConsumeActivityRewardData GetRechargeConsumeActivityRewardConfig(int index) {
        return rechargeConsumeActivityRewardTBL.data.Find(e => e.id == index);
    }
    public Config.RechargeConsumeActivityConfig GetRechargeConsumeActivityConfig(int index) {
        return rechargeConsumeActivityTBL.data.Find(e => e.id == index);
    }
    public Config.NewRechargeConsumeActivityConfig NewGetRechargeConsumeActConfig(int index) {
        return NewRechargeConsumeActTBL.data.Find(e => e.id == index);
    }

    /// <summary>
    /// Returns the first row of the given type in table order. FindAll yields an empty list, not
    /// null, when nothing matches, so the result is then null.
    /// </summary>
    public Config.NewRechargeConsumeActivityConfig getNewRechargeConsumeActivityCfgByType(int type) {
        List<Config.NewRechargeConsumeActivityConfig> newAct = NewRechargeConsumeActTBL.data.FindAll(e => e.type == type);
        if (newAct != null && newAct.Count > 0) {
            return newAct[0];
        }
        return null;
    }
    public Config.ContinueRechargeRewardConfig GetContinueRechargeRewardConfig(int index) {
        return continueRechargeRewardConfigTbl.data.Find(e => e.id == index);
    }
    void UpdateGiftList(params object[] args) {
        UpdateAll();
    }

    /// <summary>
    /// Starts at -1, so the first GET_HERO_INFO always triggers UpdateAll; after that, only a level
    /// change does.
    /// </summary>
    int lastLevel = -1;
    void UpdatePlayerInfo(params object[] args) {
        if (lastLevel != PlayerManager.me.lv) {
            UpdateAll();
            lastLevel = PlayerManager.me.lv;
        }
        SendMessageIntoTheGame();
    }

    #region 精灵召唤
    /// <summary>
    /// 钻石转盘信息
    /// </summary>
    /// <param name="args"></param>
    void UpdateDiamondWheelInfo(params object[] args) {
        // A non-success reply leaves the previous wheel state untouched.
        if ((int)args[0] != (int)AssemblyCode.SUCCESS) {
            return;
        }
        wheelGoldRechargeInfoResp = args[1] as NetProtocol.WheelGoldRechargeInfoResp;
        WheelGoldRechargeRewards.Clear();
        WheelGoldRechargeRewards.AddRange(wheelGoldRechargeInfoResp.rewards);
        // Counts earned rewards at one per 1000 recharged, capped at 6, then subtracts the rewards
        // already held. Recharge 3500 with 2 rewards gives 3 - 2 = 1, so the red point shows.
        // Recharge 7000 with 6 rewards gives 6 - 6 = 0, so it hides.
        if (WheelGoldRechargeInfo.recharge > 6000)
            number = 6 - WheelGoldRechargeRewards.Count;
        else
            number = WheelGoldRechargeInfo.recharge / 1000 - WheelGoldRechargeRewards.Count;
        if (number > 0)
            IsRedShow = true;
        else
            IsRedShow = false;
        ManagerTemplate<RedPointManager>.instance.updateRedPoint("QIANZUANWHEEL_REDPOINT", IsRedShow);
    }
    /// <summary>
    /// 钻石转盘排名信息
    /// </summary>
    /// <param name="args"></param>
    void GetDiamondWheelPlayerInfo(params object[] args) {
        // Caches the ranking only on success, then notifies listeners with
        // WHEEL_BIG_ROLL_RANKING_INFO.
        if ((int)args[0] != (int)WheelGoldError.SUCCESS) {
            return;
        }
        wheelGoldRechargeBestResp = args[1] as NetProtocol.WheelGoldRechargeBestResp;
        EventManager.Dispatch(ManagerTemplate<NewActivityManager>.instance, "WHEEL_BIG_ROLL_RANKING_INFO");
    }

    #endregion

    /// <summary>
    /// IsRedShow and number hold the last wheel red-point calculation. delayRun is the pending
    /// refresh scheduled by UpdateAll.
    /// </summary>
    private bool IsRedShow;
    private int number;
    private DelayRun delayRun;
    void FirstEnterMap(params object[] args) {
        UpdateAll();
    }

    /// <summary>
    /// Keeps only entries with fm_id 68, stored under their type. A later packet therefore updates
    /// the types it contains and leaves the others alone.
    /// </summary>
    void NewCumulativeConsume(params object[] args) {
        NetProtocol.CumulativeRechargeConsumeInfoResp resp = args[1] as NetProtocol.CumulativeRechargeConsumeInfoResp;
        for (int i = 0; i < resp.cumulative_recharge_consume_info.Length; i++) {
            if (resp.cumulative_recharge_consume_info[i].fm_id == 68) {
                nCumulativeRechargeConsumeInfoResp[resp.cumulative_recharge_consume_info[i].type] = resp.cumulative_recharge_consume_info[i];
            }
        }
        NewAccumulativeActivityView.UpdateMySelf();//累计活动红点

        UpdateShineForNewFestival();
    }
    /// <summary>
    /// 充值活动管理器返回值
    /// </summary>
    /// <param name="args"></param>
    void NewRechargeInfo(params object[] args) {
        // Stops at the first entry with fm_id 68.
        NetProtocol.ContinueRechargeInfoResp resp = args[1] as NetProtocol.ContinueRechargeInfoResp;
        for (int i = 0; i < resp.continue_recharge_info.Length; i++) {
            if (resp.continue_recharge_info[i].fm_id == 68) {
                nContiueReInfoResp = resp.continue_recharge_info[i];
                return;
            }
        }
    }

    /// <summary>
    /// Caches the card info, refreshes an open NewInvestPanel, notifies the recharge panels, and
    /// recomputes the card red point.
    /// </summary>
    void CardInfoResp(params object[] args) {
        CIR = args[1] as NetProtocol.GetCardInfoResp;
        if (NewInvestPanel.nMyNewInvestPanel != null) NewInvestPanel.nMyNewInvestPanel.UpdatePanel();
        PureMVC.Patterns.Facade.Instance.SendNotification("recharge_update_panel");
        CardShine();
    }

    public void CardShine() {
        YearCardActivityLogic.UpdateFestivalCardRedPoint(true);
    }

    /// <summary>
    /// True when the card with this index is in YEAR_CARD_STATE.CAN_GET. It reads CIR, so a card
    /// response must have arrived first.
    /// </summary>
    public bool GetCardShine(int index) {
        for (int i = 0; i < CIR.card_infos.Length; i++) {
            if (CIR.card_infos[i].id == index && CIR.card_infos[i].reward_state == (int)YEAR_CARD_STATE.CAN_GET) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Caches the accumulation recharge packet and refreshes only the AccumulativeRechargeAct tab.
    /// </summary>
    void AccmulationRechargeResp(params object[] args) {
        ARR = args[1] as NetProtocol.GetAccumulationRechargeResp;
        List<ActivityType> type = new List<ActivityType>();
        type.Add(ActivityType.AccumulativeRechargeAct);
        UpdateView(type);
    }

    /// <summary>
    /// Merges each ActivityInfo into activityInfoDict by id, then schedules a full refresh.
    /// </summary>
    void ActivitysInfoResp(params object[] args) {
        NetProtocol.GetActivitysInfoResp packet = args[1] as NetProtocol.GetActivitysInfoResp;
		int len = packet.infos.Length;
		for (int i = 0; i < len; ++ i) {
            NetProtocol.ActivityInfo info = packet.infos[i];
            activityInfoDict[info.id] = info;
        }
        UpdateAll();
    }

    /// <summary>
    /// Treasure tips are checked on every call, but the panel refresh is debounced. While a
    /// DelayRun is pending, further calls return early, so a burst of responses produces one
    /// UpdateView after the 1f delay.
    /// </summary>
    void UpdateAll() {
        ShowTreasureTips();
        if (delayRun != null) {
            return;
        }

        // The scheduled refresh covers the first eight activity types. OpenServerIn7Days,
        // GuildActivity and LoginActivity are not part of it.
        delayRun = new DelayRun(1f, e => {
            List<ActivityType> type = new List<ActivityType>();
            type.Add(ActivityType.GrowUp);
            type.Add(ActivityType.FirstRecharge);
            type.Add(ActivityType.Invent);
            type.Add(ActivityType.Wing);
            type.Add(ActivityType.Recharge);
            type.Add(ActivityType.ContinueRecharge);
            type.Add(ActivityType.AccumulativeRechargeAct);
            type.Add(ActivityType.AccumulativeConsumeAct);
            UpdateView(type);

            // The callback takes itself off the tick list and clears delayRun, which lets the next
            // UpdateAll schedule a new refresh.
            PrireLin.ZALMERIOBaseEngine.RemoveTickObject(e);
            delayRun = null;
        }, false);
        PrireLin.ZALMERIOBaseEngine.AddTickObject(delayRun);
    }

    /// <summary>
    /// Sends the computed tuples as ACTIVITY_UPDATE_NEW_ACTIVITY_PANEL through PureMVC.
    /// </summary>
    public void UpdateView(List<ActivityType> list) {
        List<Tuple<ActivityType, bool, bool>> updateList = GetActivityList(list);
        PureMVC.Patterns.Facade.Instance.SendNotification("ACTIVITY_UPDATE_NEW_ACTIVITY_PANEL", updateList);
    }

    /// <summary>
    /// Builds one tuple per requested type, in input order. Item2 is the tab's active state and
    /// Item3 tells whether it shows a notice.
    /// </summary>
    public List<Tuple<ActivityType, bool, bool>> GetActivityList(List<ActivityType> list) {
        List<Tuple<ActivityType, bool, bool>> updateList = new List<Tuple<ActivityType, bool, bool>>();
        list.ForEach(e => {
            updateList.Add(Tuple<ActivityType, bool, bool>.Create(e, GetToogleActiveState(e), GetToggleNoticeState(e)));
        });
        return updateList;
    }

    /// <summary>
    /// Only five types can show a notice; every other type returns false. FirstRecharge asks
    /// GiftManager about gift 1.
    /// </summary>
    bool GetToggleNoticeState(ActivityType e) {
        switch (e) {
            case ActivityType.GrowUp: return GrowUpNotice();
            case ActivityType.FirstRecharge: return ManagerTemplate<GiftManager>.instance.GetGiftState(1) == GiftManager.GiftState.CAN_GET;
            case ActivityType.Invent: return InvestState();
            case ActivityType.AccumulativeRechargeAct: return AccumulativeActNotice(2);
            case ActivityType.AccumulativeConsumeAct: return AccumulativeActNotice(3);
            default: return false;
        }
    }


    /// <summary>
    /// Tabs are active by default. ContinueRecharge depends on its response status. The
    /// accumulation tabs need a stored packet of type 2 or 3 with a non-zero status.
    /// </summary>
    bool GetToogleActiveState(ActivityType e) {
        NetProtocol.AccumulationActivityResp apacket;
        switch (e) {
            case ActivityType.ContinueRecharge: return ContinueRechargeActiveState();
            case ActivityType.AccumulativeRechargeAct:
                if (accumulativeActRespDic.ContainsKey(2)) {
                    apacket = accumulativeActRespDic[2];
                    return apacket.status != 0;
                }
                return false;
            case ActivityType.AccumulativeConsumeAct:
                if (accumulativeActRespDic.ContainsKey(3)) {
                    apacket = accumulativeActRespDic[3];
                    return apacket.status != 0;
                }
                return false;
            default: return true;
        }
    }

    /// <summary>
    /// Active unless the status equals ToggleState.NoShow, and false while no response is cached.
    /// </summary>
    bool ContinueRechargeActiveState() {
        if (continueRechargeResp == null)
            return false;
        return (continueRechargeResp.status != (int)ToggleState.NoShow);
    }

    /// <summary>
    /// True only when the continue-recharge status is ShineFree.
    /// </summary>
    bool ContinueRechargeState() {
        if (continueRechargeResp == null)
            return false;
        return continueRechargeResp.status == (int)ToggleState.ShineFree;
    }

    /// <summary>
    /// True when any reward in the stored packet for this type is in the HasChance state. It
    /// returns false when no packet of that type exists.
    /// </summary>
    bool AccumulativeActNotice(int type) {
        if (!accumulativeActRespDic.ContainsKey(type)) {
            return false;
        }
        var packet = accumulativeActRespDic[type];
        if (packet != null) {
            for (int i = 0; i < packet.rewards.Length; i++) {
                NetProtocol.NewActivityReward reward = packet.rewards[i];
                if (reward.status == (int)AccumulateRewardState.HasChance)
                    return true;
            }
        }
        return false;
    }

    //成长计划
    private bool GrowUpNotice() {
        // True when any grow-gift state is CAN_GET, and false before growGiftInfoResp is set.
        if (growGiftInfoResp != null) { 
            foreach (var item in growGiftInfoResp.state) {
                if (item.state == (int)GrowAwardState.CAN_GET)
                    return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Finds the first open-server level reward that is not yet claimed and passes CanAward with
    /// the level check on. The delegate reassigns reward for each row it tests.
    /// </summary>
    private bool LevelNotice() {
        NetProtocol.ActivityInfo info = GetActivityInfo(ID_LEVEL);
        NetProtocol.ActivityReward reward;
		return ManagerTemplate<NewActivityManager>.instance.OpenServerListReward.Find(delegate(Config.AcitivityConditionData e) {
            reward = ManagerTemplate<NewActivityManager>.instance.GetActivityReward(info, e.id);
            if (HasAward(reward)) {
                return false;
            }

            return (CanAward(e, reward, true));
        }) != null;
    }
    /// <summary>
    /// True when the first reward of the ID_YUEKA activity has a non-zero max_reward_times and a
    /// get_reward_times of 0. It returns false when the activity info is missing.
    /// </summary>
    protected bool InvestState() {

        NetProtocol.ActivityInfo info = ManagerTemplate<NewActivityManager>.instance.GetActivityInfo(ID_YUEKA);
        if (info == null)
            return false;
        NetProtocol.ActivityReward reward = info.rewards[0];//新版是这样的跟着活动走.

        if (reward.max_reward_times == 0)
            return false;

        return (reward.get_reward_times == 0 && reward.get_reward_times < reward.max_reward_times);
    }
    /// <summary>
    /// Same search as LevelNotice, run over the recharge-sum rows with CanAward's level check off.
    /// </summary>
    protected bool RechargeSumState() {
        NetProtocol.ActivityInfo info = ManagerTemplate<NewActivityManager>.instance.GetActivityInfo(ID_RECHRAGE);
        NetProtocol.ActivityReward reward;
        return ManagerTemplate<NewActivityManager>.instance.RechargeSumListReward.Find(delegate(Config.AcitivityConditionData e) {
            reward = ManagerTemplate<NewActivityManager>.instance.GetActivityReward(info, e.id);
            if (HasAward(reward)) {
                return false;
            }

            return (CanAward(e, reward, false));
        }) != null;
    }

    public Config.OpenServerActivityConfigTbl getopenServerTbl {
        get { return openServiceTbl; }
    }

    /// <summary>
    /// 获取活动的信息
    /// </summary>
    /// <param name="ID"></param>
    /// <returns></returns>
    public NetProtocol.ActivityInfo GetActivityInfo(int ID) {
        // A missing id is reported through ErrorLogManager and yields null, which InvestState
        // checks for.
        if (!activityInfoDict.ContainsKey(ID)) {
            ErrorLogManager.instance.SendErrorLog("Activity Info Not Found!! GetActivityInfo ID : " + ID);
            return null;
        }

        return activityInfoDict[ID];
    }
    /// <summary>
    /// 获取策划表的数据配置?
    /// </summary>
    /// <param name="ID"></param>
    /// <returns></returns>
    private Config.AcitivityConditionData GetData(int ID) {
        // First condition row with the given id, or null.
        return activityCondtionTbl.data.Find(delegate(Config.AcitivityConditionData e) {
            return e.id == ID;
        });
    }


    public Config.OpenServerActivityConfig GetOpenServiceInfo(int id) {
        return openServiceTbl.data.Find(delegate(Config.OpenServerActivityConfig e) {
            return e.id == id;
        });
    }

    public Config.OpenServerActivityRewardConfig GetOpenServiceRewardInfo(int id) {
        return openServiceRewardTbl.data.Find(delegate(Config.OpenServerActivityRewardConfig e) {
            return e.id == id;
        });
    }

    /// <summary>
    /// 开服活动的配置表策划部分dislink
    /// </summary>
    public List<Config.AcitivityConditionData> OpenServerListReward {
        get { return openServerListReward; }
    }

    public List<Config.OnlineAwardCfg> OnlineAwardsList {
        get { return onlineActivityRewardTbl.data; }
    }

    public List<Config.AcitivityConditionData> RechargeSumListReward {
        get { return rechargeSumListReward; }
    }
    /// <summary>
    /// 和竞技场相关的类,查询某个排名的奖励.
    /// </summary>
    /// <param name="rank"></param>
    /// <returns></returns>
    public Config.ClashChallengeReward ClashChallengeReward(int rank) {
        // Picks the first row whose inclusive [min, max] range contains rank. With rows [1, 3] and
        // [4, 10], rank 4 returns the second row.
        return clashChallengeRewardTbl.data.Find(delegate(Config.ClashChallengeReward e) {
            return (e.max >= rank && e.min <= rank);
        });
    }

    /// <summary>
    /// 查询活动配置表的活动奖励情况.
    /// </summary>
    /// <param name="activityInfo"></param>
    /// <param name="rewardID"></param>
    /// <returns></returns>
    public NetProtocol.ActivityReward GetActivityReward(NetProtocol.ActivityInfo activityInfo, int rewardID) {
        // Walks the reward array looking for rewardID and stops at the first match.
        NetProtocol.ActivityReward reward = null;
        int len = activityInfo.rewards.Length;
        for (int i = 0; i < len; ++i) {
            reward = activityInfo.rewards[i];
            if (reward.id == rewardID) {
                break;
            }
        }

        return reward;
    }
    /// <summary>
    /// 新版的随着活动配置的领取的.
    /// </summary>
    /// <param name="activityInfo"></param>
    /// <returns></returns>
    public NetProtocol.ActivityReward GetActivityReward(NetProtocol.ActivityInfo activityInfo) {

        // Returns the first reward, or null when the array is null or empty.
        if (activityInfo.rewards == null) {
            return null;
        }
        int count = activityInfo.rewards.Length;
        if (count == 0) {
            return null;
        }
        return activityInfo.rewards[0];
    }


    /// <summary>
    /// For level rewards, surplus_num must be non-zero, the reward must be unclaimed, and the
    /// player level must be at least the first condition's value; level 30 against a value of 25
    /// passes. For other rewards it only needs to be unclaimed with a non-zero max_reward_times.
    /// </summary>
    public bool CanAward(Config.AcitivityConditionData e, NetProtocol.ActivityReward reward, bool isLevel) {
        bool hasReward = !HasAward(reward);
        if (isLevel) {
            return (reward.surplus_num != 0 && hasReward && PlayerManager.me.lv >= e.conditions[0].value);
        } else {
            return (hasReward && (reward.max_reward_times != 0));
        }
    }

    /// <summary>
    /// true 为已领取
    /// </summary>
    /// <param name="reward"></param>
    /// <returns></returns>
    public bool HasAward(NetProtocol.ActivityReward reward) {
        // A reward counts as claimed when it has a non-zero limit that get_reward_times has
        // reached. Max 3 with get 3 returns true and get 2 returns false. Max 0 returns false for
        // any count.
        return (reward.max_reward_times != 0 && !(reward.get_reward_times < reward.max_reward_times));
    }

    /// <summary>
    /// HasCard requires valid_time to be non-zero, while HasYueCard and HasNianCard require it to
    /// be positive. All three need card_state 1.
    /// </summary>
    public bool HasCard(int type) {
        var card = ManagerTemplate<VipManager>.instance.GetVipCardInfo(type);
        return (card.card_state == 1 && card.valid_time != 0);
    }

    public bool HasYueCard() {
        var card = ManagerTemplate<VipManager>.instance.GetVipCardInfo(1);
        return (card.card_state == 1 && card.valid_time > 0);
    }

    public bool HasNianCard() {
        var card = ManagerTemplate<VipManager>.instance.GetVipCardInfo(2);
        return (card.card_state == 1 && card.valid_time > 0);
    }

    /// <summary>
    /// Type 2 wins when both cards are active; 0 means neither card is active.
    /// </summary>
    public int GetNianOrYueCardType() {
        if (HasNianCard())
            return 2;
        else if (HasYueCard())
            return 1;
        else
            return 0;
    }

    /// <summary>
    /// Caches the open-server activity reply to requests sent by GetOpenInfo.
    /// </summary>
    public void _OpenServiceResp(params object[] args) {
        openserviceResp = args[1] as NetProtocol.GetOpenActivityResp;
    }

    /// <summary>
    /// Sends the given type as the request id.
    /// </summary>
    public void GetOpenInfo(short type) {
        
        NetProtocol.GetOpenActivityReq req = new NetProtocol.GetOpenActivityReq();
        req.id = type;
        PrireLin.Managers.ProtocolManager.instance.SendMessage((int)ProtocolEnum.OPEN_SERVER_ACTIVITY_REQ, req);
    }

    #region 圣诞活动

    /// <summary>
    /// Linear lookup in the exchange table. It returns null when the table or the id is missing.
    /// </summary>
    public Config.Activitycomposecfg GetExchangeCfg(int id) {
        if (activityExchangeTbl != null) {
            for (int i = 0; i < activityExchangeTbl.data.Count; i++) {
                if (activityExchangeTbl.data[i].id == id) {
                    return activityExchangeTbl.data[i];
                }
            }
        }
        return null;
    }

    #endregion

    #region 活动表??

    /// <summary>
    /// 调用活动表的数据  得到活动表得到活动类型，活动之类型，时间
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public Config.CfgActivityActivityData GetTimeActConfigByID(int id) {
        // Config row for a time-activity id, giving its type and subType. The getTimeActivityResp
        // overloads and setTimeActivityShine depend on it.
        if (nTimeActConfigTbl != null) {
            for (int i = 0; i < nTimeActConfigTbl.data.Count; i++) {
                if (nTimeActConfigTbl.data[i].id == id) {
                    return nTimeActConfigTbl.data[i];
                }
            }
        }
        return null;
    }

    /// <summary>
    /// 限时活动奖励表??
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public Config.TimeActivityRewardData GetTimeActRewardConfigByID(int id) {
        if (nTimeActRewardConfigTbl != null) {
            foreach (var vl in nTimeActRewardConfigTbl.data) {
                if (vl.id == id) {
                    return vl;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// 领取限时活动的奖励
    /// </summary>
    /// <param name="act_id"></param>
    /// <param name="reward_id"></param>
    public void GetGuildBossActRewardReq(int act_id, int reward_id) {
        // Claims a time-activity reward by activity id and reward id.
        NetProtocol.TimeActivityAwardReq req = new NetProtocol.TimeActivityAwardReq();
        req.id = act_id;
        req.reward_id = reward_id;

        PrireLin.Managers.ProtocolManager.instance.SendMessage((int)ProtocolEnum.TIME_ACTIVITY_AWARD_REQ, req);
    }

    /// <summary>
    /// 购买活动
    /// </summary>
    /// <param name="actId"></param>
    public void buyActivity(int actId) {
        // Sends an ActiveActivityReq with the activity id; the method changes no local state.
        NetProtocol.ActiveActivityReq req = new NetProtocol.ActiveActivityReq();
        req.activity_id = actId;
        PrireLin.Managers.ProtocolManager.instance.SendMessage((int)ProtocolEnum.ACTIVETIMEACTIVITY, req);
    }

    /// <summary>
    /// 购买全名抢购
    /// </summary>
    /// <param name="id"></param>
    public void peopleBuyReq(int id) {
        NetProtocol.PeopleBuyReq req = new NetProtocol.PeopleBuyReq();
        req.id = id;
        PrireLin.Managers.ProtocolManager.instance.SendMessage((int)ProtocolEnum.PEOPLE_BUY, req);
    }

    /// <summary>
    /// 全民抢购兑换
    /// </summary>
    public void peopleExchange() {
        NetProtocol.PeopleExchangeReq req = new NetProtocol.PeopleExchangeReq();
        PrireLin.Managers.ProtocolManager.instance.SendMessage((int)ProtocolEnum.PEOPLE_EXCHANGE, req);
    }

    #endregion

    #region 限时活动排行榜请求
    /// <summary>
    /// 开服限时活动排行榜
    /// </summary>
    /// <param name="act_id"></param>
    public void GetRankInfoReq(int act_id) {
        // Requests the rank list for one time activity by its id.
        NetProtocol.GetRankInfoReq req = new NetProtocol.GetRankInfoReq();
        req.id = act_id;
        PrireLin.Managers.ProtocolManager.instance.SendMessage((int)ProtocolEnum.GET_RANK_INFO_REQ, req);
    }
    #endregion

    #region 活动红点

    /// <summary>
    /// Updates the red point for the activity in _Fxresp only. The count is 0 or 1, set by the
    /// first reward whose status is Efficacious, and the key is chosen from the config row's
    /// subType.
    /// </summary>
    public void setTimeActivityShine() {
        #region 开服限时活动红点
        // Before any time-activity packet arrives there is nothing to evaluate.
        if (_Fxresp == null)
            return;
        {
            int redCount = 0;//排行榜
            int FxID = 0;
            if (_Fxresp != null) {
                FxID = _Fxresp.time_act_info.id;
                //排行榜和战力榜没有奖励状态
                foreach (NetProtocol.TimeActivityReward reward in _Fxresp.time_act_info.rewards) {
                    if (reward.status == (int)TimeActivityUnitState.Efficacious) {
                        redCount += 1;
                        break;
                    }
                }
            }

            string shineKey = null;
            Config.CfgActivityActivityData ActivityActivityRewardData = ManagerTemplate<NewActivityManager>.instance.GetTimeActConfigByID(FxID);

            if (ActivityActivityRewardData != null) {
                int subtype = ActivityActivityRewardData.subType;

                switch (ActivityActivityRewardData.subType) {
                    case (int)TimeActivityType.godArmorRank:
                        shineKey = "OS_GODARMOR_RANK";
                        break;
                    case (int)TimeActivityType.godArmorTwice:
                        shineKey = "OS_GODARMOR_TIMES";
                        break;
                    case (int)TimeActivityType.godWeaponRank:
                        shineKey = "OS_GODWEAPON_RANK";
                        break;
                    case (int)TimeActivityType.godWeaponTwice:
                        shineKey = "OS_GODWEAPON_TIMES";
                        break;
                    case (int)TimeActivityType.mountRank:
                        shineKey = "OS_MOUNT_SOUL_RANK";
                        break;
                    case (int)TimeActivityType.mountTwice:
                        shineKey = "OS_MOUNT_SOUL_TIMES";
                        break;
                    case (int)TimeActivityType.stoneLv:
                        shineKey = "OS_STONE_UP_LEVEL";
                        break;
                    case (int)TimeActivityType.MountFund:
                        shineKey = "MOUNT_FUND";
                        break;
                    case (int)TimeActivityType.WingFund:
                        shineKey = "WING_FUND";
                        break;
                }
            }


            // A subType without a case, or a missing config row, leaves every red point unchanged.
            if (shineKey == null) {
                return;
            }
            ManagerTemplate<RedPointManager>.instance.updateRedPoint(shineKey, redCount);
        }
        #endregion
    }

    /// <summary>
    /// 盟战活动
    /// </summary>
    public void SetShineForGuildAct() {
        // Public entry point that recomputes the guild-activity red point, used by the teamwork
        // and time-activity handlers.
        _UpdateGuildActivityRedPoint();
    }
    #endregion

    #region 公会活动-->与经验
    /// <summary>
    /// 经验活动表
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public Config.CfgMergeExp GetMergCfg(int id) {
        // First experience row with the given id, or null when the table or row is missing.
        if (nMergExpTbl != null) {
            for (int i = 0; i < nMergExpTbl.data.Count; i++) {
                if (nMergExpTbl.data[i].id == id) {
                    return nMergExpTbl.data[i];
                }
            }
        }
        return null;
    }
    /// <summary>
    /// 经验等级加成表
    /// </summary>
    /// <param name="lv"></param>
    /// <returns></returns>
    public Config.CfgMergeExpRate GetMergRateCfg(int lv) {
        // Picks the first row whose inclusive level range contains lv. With rows 1–49 and 50–99,
        // level 50 maps to the second row.
        if (nMergRateTbl != null) {
            for (int i = 0; i < nMergRateTbl.data.Count; i++) {
                if (nMergRateTbl.data[i].min <= lv && nMergRateTbl.data[i].max >= lv) {
                    return nMergRateTbl.data[i];
                }
            }
        }
        return null;
    }


    #endregion

    #region 功能红点

    /// <summary>
    /// 成长计划
    /// </summary>
    public void UpdateShineFor_CZJH() {
        // Sets DD_GROWP_PANLE to 1 when any grow-gift state is CAN_GET, otherwise to 0. Nothing is
        // updated before growGiftInfoResp exists.
        if (growGiftInfoResp != null) {
            int redCount = 0;
            foreach (NetProtocol.GrowGiftState info in growGiftInfoResp.state) {
                if (info.state == (int)GrowAwardState.CAN_GET) {
                    redCount += 1;
                    break;
                }
            }
            ManagerTemplate<RedPointManager>.instance.updateRedPoint("DD_GROWP_PANLE", redCount);
        }
    }


    /// <summary>
    /// 资源找回
    /// </summary>
    public void UpdateShineFor_RES_FIND() {
        // Resource entries are the ones with a non-zero id. One such entry with times above 0 is
        // enough to set DD_RES_FIND to 1.
        if (findBackInfoResp != null) {
            int redCount = 0;

            foreach (NetProtocol.IdReward info in findBackInfoResp.id_reward) {
                if (info.id != 0 && info.times > 0) {
                    redCount += 1;
                    break;
                }
            }
            ManagerTemplate<RedPointManager>.instance.updateRedPoint("DD_RES_FIND", redCount);
        }
    }
    /// <summary>
    /// 经验找回
    /// </summary>
    public void UpdateShineFor_EXP_FIND() {
        // The id 0 entry sets DD_EXP_FIND to 1 only when its times reach the threshold checked by
        // IsUpToFourHour.
        if (findBackInfoResp != null) {
            int redCount = 0;

            foreach (NetProtocol.IdReward info in findBackInfoResp.id_reward) {
                if (info.id == 0 && info.times > 0 && IsUpToFourHour(info.times)) {
                    redCount += 1;
                    break;
                }
            }
            ManagerTemplate<RedPointManager>.instance.updateRedPoint("DD_EXP_FIND", redCount);
        }
    }
    /// <summary>
    /// Treats time as seconds and returns true when it covers at least four hours or a full day.
    /// 14400 gives hour 4, so true. 10800 gives hour 3, so false. 90000 gives day 1 with hour 1,
    /// true through the day test. For non-negative input this equals time &gt;= 14400.
    /// </summary>
    public bool IsUpToFourHour(int time) {
        bool isUp = false;
        int hour = time / (60 * 60);
        int day = hour / 24;
        hour = hour % 24;
        if (hour >= 4 || day >= 1) {
            isUp = true;
        }
        return isUp;
    }
    #endregion

    #region 砸蛋活动
	//砸蛋活动接收到的更新协议.
    void updateBreakEggTimes(params object[] args) {
        // Stores the used count from the server and recomputes the break-egg red point.
        NetProtocol.BreakEggTimesResp resp = args[1] as NetProtocol.BreakEggTimesResp;
        breakEggUsedTimes = resp.times;
        BreakEggLogic.UpdateBreakEggRedPoint(true);
    }

    #endregion

    #region 找回资源
    #endregion

    #region 登录活动
    /// <summary>
    /// Login-activity lookups go through the cached lists. The by-day query returns every row whose
    /// startDay equals day, or an empty list.
    /// </summary>
    public Config.CfgLoginActivityData getCfgLoginActivityData(int id) {
        return cfgLoginActivityDataList.Find(it => it.id == id);
    }
    public List<Config.CfgLoginActivityData> getCfgLoginActivityDatas(int day) {
        return cfgLoginActivityDataList.FindAll(it => it.startDay == day);
    }
    public Config.CfgLoginActivityReward getCfgLoginActivityReward(int id) {
        return cfgLoginActivityRewardList.Find(it => it.id == id);
    }

    /// <summary>
    /// On success it replaces the whole login-activity state, recomputes its red point and
    /// broadcasts it. Other result codes are only logged.
    /// </summary>
    void _OnGetLoginActivityResp(params object[] param) {
        if (param != null && param.Length > 1) {
            int retCode = (int)param[0];
            if (retCode == (int)LoginActivityErrorCode.SUCCESS) {
                _loginActivityResp = param[1] as NetProtocol.LoginActivityResp;
                UpdateLoginActivityRedPoint();
                PrireLin.Managers.EventManager.instance.DispatchEvent(this, EVENT_UPDATE_LOGIN_ACTIVITY, _loginActivityResp);
            } else {
                JZLog.LogError(" ======>> 开服狂欢数据错误：error code " + retCode, string.Empty);
            }
        }
    }
    /// <summary>
    /// Merges a change packet into the state set by _OnGetLoginActivityResp, so that response must
    /// have arrived first. Each changed entry replaces the stored entry with the same id; ids not
    /// already present are dropped.
    /// </summary>
    void _OnUpdateLoginActivityResp(params object[] param) {
        if (param != null && param.Length > 1) {
            int retCode = (int)param[0];
            if (retCode == (int)LoginActivityErrorCode.SUCCESS) {
                var resp = param[1] as NetProtocol.LoginActivityChangedResp;
                for (int i = 0; i < resp.activity_data.Length; i++) {
                    // FindIndex returns -1 when no stored entry has this id, which skips the
                    // assignment.
                    int idx = System.Array.FindIndex<NetProtocol.LoginActivityList>(_loginActivityResp.activity_data, it => it.id == resp.activity_data[i].id);
                    if (idx >= 0) {
                        _loginActivityResp.activity_data[idx] = resp.activity_data[i];
                    }
                }
                UpdateLoginActivityRedPoint();
                PrireLin.Managers.EventManager.instance.DispatchEvent(this, EVENT_UPDATE_LOGIN_ACTIVITY, _loginActivityResp);
            }
        }
    }

    /// <summary>
    /// Counts every entry whose status is HasAward, with no cap, into the LoginActivity key
    /// "NEW_ACTIVITY10".
    /// </summary>
    public void UpdateLoginActivityRedPoint() {
        int redCount = 0;
        for (int i = 0; i < _loginActivityResp.activity_data.Length; i++) {
            if (_loginActivityResp.activity_data[i].status == (int)LoginActivityStatus.HasAward) {
                redCount++;
            }
        }
        ManagerTemplate<RedPointManager>.instance.updateRedPoint("NEW_ACTIVITY" + (int)ActivityType.LoginActivity, redCount);
    }

    /// <summary>
    /// True as soon as one id in the list has a claimable reward; an empty list gives false.
    /// </summary>
    bool _IsAnyLoginRewardsAvailable(List<int> ids) {
        for (int i = 0; i < ids.Count; i++) {
            if (_IsLoginRewardsAvailable(ids[i])) {
                return true;
            }
        }
        return false;
    }
    bool _IsLoginRewardsAvailable(int id) {
        for (int i = 0; i < _loginActivityResp.activity_data.Length; i++) {
            if (_loginActivityResp.activity_data[i].id == id && _loginActivityResp.activity_data[i].status == (int)LoginActivityStatus.HasAward) {
                return true;
            }
        }
        return false;
    }
    #endregion

    #region  藏宝图
    /// <summary>
    /// On success, a positive current id resolves the treasure config and enables the treasure
    /// button. An id of 0 or less clears the treasure, hides both buttons and resets the tips
    /// stage. Either way, EVENT_UPDATE_TREASURE is broadcast.
    /// </summary>
    void _OnFindTreasureResp(params object[] param) {
        if (param != null && param.Length > 1) {
            int retCode = (int)param[0];
            if (retCode == (int)FindTreasureErrorCode.SUCCESS) {
                _findTreasureResp = param[1] as NetProtocol.FindTreasureResp;
                if (_findTreasureResp.current > 0) {     //有宝藏
                    _currentTreasure = GetCfgTreasure(_findTreasureResp.current);
                    EventManager.Dispatch(EventManager.instance, "UPDATE_BTN_TREASURE_STATUS", true);
                } else {                                //没有宝藏
                    // Resetting to int.MaxValue makes the next treasure start from the "farther
                    // than every stage" state, so the first approach shows a distance tip again.
                    _lastTreasureTipsStage = int.MaxValue;
                    _currentTreasure = null;
                    EventManager.Dispatch(EventManager.instance, "UPDATE_BTN_TREASURE_STATUS", false);
                    EventManager.Dispatch(EventManager.instance, "UPDATE_BTN_DIGGER_STATUS", false);
                }

                PrireLin.Managers.EventManager.instance.DispatchEvent(this, EVENT_UPDATE_TREASURE);
            }
        }
    }
    /// <summary>
    /// Any backpack change can alter the cost-item count, so the treasure-map red point is
    /// recomputed.
    /// </summary>
    void OnBackpackChange(params object[] args) {
        TreasureMapRedPoint();
    }
    /// <summary>
    /// Remaining digs. TreasureMapRedPoint recomputes it only when the function is open and a
    /// config row matches the player's level.
    /// </summary>
    private int leftTreasureTime;
    public int LeftTreasureTime => leftTreasureTime;
    /// <summary>
    /// 藏宝图藏宝红点
    /// </summary>
	public bool TreasureMapRedPoint() {
		// The red point needs function 104 open and a config row for the player's level. Remaining
		// digs are the config times plus VIP extra minus used, for example 5 + 2 - 4 = 3. If the
		// function is closed or no row matches, the red point is left untouched and false is
		// returned.
		bool isOpened = ManagerTemplate<PlayerManager>.instance.CheckOwnFunction(104);//功能开启
		bool IsShowRedPoint = false;
		Config.CfgFindTreasure findCfg = ManagerTemplate<NewActivityManager>.instance.GetCfgFindTreasure(PlayerManager.me.lv);
		if (findCfg != null) {
			if (isOpened) {
				int useTimes = 0;
				int maxTimes = findCfg.times;
				int vipExtraTimes = ManagerTemplate<NewActivityManager>.instance.GetFindTreasureVipExtraTimes();
				if (ManagerTemplate<NewActivityManager>.instance.findTreasureResp != null) {
					useTimes = ManagerTemplate<NewActivityManager>.instance.findTreasureResp.times;
				}
                leftTreasureTime = maxTimes + vipExtraTimes - useTimes;

				if (TaskShortcutInfo.Instance()) {
					TaskShortcutInfo.Instance().UpdateTreasureInfo();
				}

				// itemCount - cost.num >= 0 means the player holds at least cost.num of the cost
				// item; 2 items against a cost of 1 passes.
				int itemCount = ManagerTemplate<ItemManager>.instance.SpecifyItemCount(findCfg.cost.type);
				var flag = (itemCount - findCfg.cost.num >= 0);
				if (leftTreasureTime > 0 && flag == true) {
					IsShowRedPoint = true;
					ManagerTemplate<RedPointManager>.instance.updateRedPoint("TREASURE_MAP", true);
				} else {
					ManagerTemplate<RedPointManager>.instance.updateRedPoint("TREASURE_MAP", false);
				}
			}
		}
		return IsShowRedPoint;
	}
    /// <summary>
    /// 得到藏宝图列表
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public Config.CfgFindTreasure GetCfgFindTreasure(int level) {
        // Returns the first row whose inclusive [minLv, maxLv] range contains level. It returns
        // null when the list is empty or missing.
        if (cfgFindTreasureList != null && cfgFindTreasureList.Count > 0)
            return cfgFindTreasureList.Find(it => it.minLv <= level && it.maxLv >= level);
        return null;
    }
    /// <summary>
    /// 得到挖的藏宝图的详细信息
    /// </summary>
    /// <param name="treasureId"></param>
    /// <returns></returns>
    public Config.CfgTreasure GetCfgTreasure(int treasureId) {
        // Row with the given treasure id, or null.
        if (cfgTreasureList != null && cfgTreasureList.Count > 0) {
            return cfgTreasureList.Find(it => it.id == treasureId);
        }
        return null;
    }

    #region 三种体力找回的VIP特权开放等级
    /// <summary>
    /// Each pair asks VipManager whether a find-back privilege is available and at which VIP level
    /// it opens. The nullable level is passed through as VipManager returns it.
    /// </summary>
    public bool IsDiamondExpFindBackAvailable() {
        return ManagerTemplate<VipManager>.instance.IsVipPrivilegeAvailable((int)VipBenifitType.expFindBackByDiamond);
    }
    public int? GetDiamondExpFindBackAvailableVip() {
        return ManagerTemplate<VipManager>.instance.GetVipPrivilegeAvailableLevel((int)VipBenifitType.expFindBackByDiamond);
    }
    public bool IsCoinExpFindBackAvailable() {
        return ManagerTemplate<VipManager>.instance.IsVipPrivilegeAvailable((int)VipBenifitType.expFindBackByCoin);
    }
    public int? GetCoinExpFindBackAvailableVip() {
        return ManagerTemplate<VipManager>.instance.GetVipPrivilegeAvailableLevel((int)VipBenifitType.expFindBackByCoin);
    }
    public bool IsDiamondResourceFindBackAvailable() {
        return ManagerTemplate<VipManager>.instance.IsVipPrivilegeAvailable((int)VipBenifitType.resourceFindBackByDiamond);
    }
    public int? GetDiamondResourceFindBackAvailableVip() {
        return ManagerTemplate<VipManager>.instance.GetVipPrivilegeAvailableLevel((int)VipBenifitType.resourceFindBackByDiamond);
    }
    #endregion
    #region 财神
    /// <summary>
    /// All wheel-gold rows of a type, in table order, or an empty list when none match.
    /// </summary>
    public List<Config.WheelGoldCfg> GetWheelGoldDatasByType(int type) {
        return WheelGoldCfgs.FindAll(e => e.type == type);
    }

    public Config.WheelGoldCfg GetWheeelGoldDataById(int id) {
        return WheelGoldCfgs.Find(e => e.id == id);
    }
    #endregion

    /// <summary>
    /// Reads the VIP find-treasure privilege as a string and parses it. A null string, or any
    /// exception from the lookup or the parse, leaves 0 extra digs.
    /// </summary>
    public int GetFindTreasureVipExtraTimes() {
        int vipExtraTimes = 0;
        try {
            string extraTimesStr = ManagerTemplate<VipManager>.instance.GetVipPrivilege((int)PlayerManager.me.vip, (int)VipBenifitType.findTreasure);
            if (extraTimesStr != null) {
                vipExtraTimes = int.Parse(extraTimesStr);
            }
        } catch (System.Exception) {
        }
        return vipExtraTimes;
    }
    //藏宝图tips记录
    private int _lastTreasureTipsStage = int.MaxValue;
    /// <summary>
    /// Distance thresholds in grid cells used by ShowTreasureTips as stage values; stages compare
    /// by size, so their order matters.
    /// </summary>
    public const int treasureTipsDis_1 = 1;
    public const int treasureTipsDis_2 = 4;
    public const int treasureTipsDis_3 = 10;
    //藏宝图tips显示
    public void ShowTreasureTips() {
        // Distance is the larger of the x and y grid offsets between player and treasure, bucketed
        // into stages 1, 4 and 10, or int.MaxValue beyond 10. Tips fire only when the stage
        // changes, and the digger button is shown at stage 1 and hidden on leaving it.
        if (curMapHasTreasure) {
            Vector2 tpos = new Vector2(findTreasureResp.x, findTreasureResp.y);
            // Example: a player at (12, 7) and a treasure at (9, 9) give d = (3, -2). newStage is
            // then 3, which falls in stage 4.
            Vector2 d = PlayerManager.PlayerVO.curGridPos - tpos;
            int newStage = (int)Mathf.Max(Mathf.Abs(d.x), Mathf.Abs(d.y));
            int tipsStage = int.MaxValue;
            if (newStage <= treasureTipsDis_1) {
                tipsStage = treasureTipsDis_1;
            } else if (newStage <= treasureTipsDis_2) {
                tipsStage = treasureTipsDis_2;
            } else if (newStage <= treasureTipsDis_3) {
                tipsStage = treasureTipsDis_3;
            }
            // Stage values grow with distance, so tipsStage > last means the player moved away.
            // Going from 4 to 10 shows nothing, and going from 10 to beyond shows tip 5221. Moving
            // closer, such as from 10 to 4, shows the tip for the new stage.
            if (tipsStage != _lastTreasureTipsStage) {
                int last = _lastTreasureTipsStage;
                _lastTreasureTipsStage = tipsStage;
                if (tipsStage > last) {
                    if (last == treasureTipsDis_3) {        //超出最近距离
                        TipsManager.ShowTip(5221);
                    }
                } else {                                    //距离变小
                    TipsManager.ShowTip(tipsStage == treasureTipsDis_1 ? 522 : (tipsStage == treasureTipsDis_2 ? 5222 : 5223));
                }
                if (tipsStage == treasureTipsDis_1) {
                    EventManager.Dispatch(EventManager.instance, "UPDATE_BTN_DIGGER_STATUS", true);
                }
                if (last == treasureTipsDis_1) {
                    EventManager.Dispatch(EventManager.instance, "UPDATE_BTN_DIGGER_STATUS", false);
                }
            } else if (tipsStage == treasureTipsDis_1) {            //不变　近距离
                // Staying at stage 1 re-sends the show event on every call.
                EventManager.Dispatch(EventManager.instance, "UPDATE_BTN_DIGGER_STATUS", true);
            }
        } else {
            // When this map has no treasure, the digger button is hidden on every call.
            EventManager.Dispatch(EventManager.instance, "UPDATE_BTN_DIGGER_STATUS", false);
        }
    }

    /// <summary>
    /// On a successful claim that carries goods, it spawns a pooled reward animation and fills it
    /// with those goods. Other results do nothing here.
    /// </summary>
    void _OnTreasureRewardResp(params object[] param) {
        if (param != null && param.Length > 1) {
            int retCode = (int)param[0];
            if (retCode == (int)FindTreasureRewardErrorCode.SUCCESS) {       //领取奖励
                var resp = param[1] as NetProtocol.FindTreasureRewardResp;
                if (resp.goods != null && resp.goods.Length > 0) {
                    // The instance is parented to the player view's parent and then moved to the
                    // player's position.
                    var treasureAnimation = Pool.Get("UI/Prefab/DailyActivity/TreasureMap/TreasureAnimation", ManagerTemplate<PlayerManager>.instance.playerView.transform.parent).GetComponent<TreasureAnimation>();
                    treasureAnimation.transform.position = PlayerManager.PlayerView.transform.position;
                    treasureAnimation.UpdateInfo(resp.goods);
                }
            }
        }
    }
    #endregion
    #region 圣诞
    //新的圣诞活动
    void OnGetManekiNekoResp(params object[] param) {
        // A failed info reply keeps the previous reward list.
        if ((int)param[0] != (int)AssemblyCode.SUCCESS) {
            return;
        }
        NetProtocol.WheelGoldBuyInfoResp resp = param[1] as NetProtocol.WheelGoldBuyInfoResp;
        WheelColdInfoRewards.Clear();
        WheelColdInfoRewards.AddRange(resp.rewards);
    }


    /// <summary>
    /// Play and reward replies are both forwarded as MANEKINEKO_PLAY_RESP with the original args
    /// array, so one listener receives both.
    /// </summary>
    void OnGetRewardResp(params object[] args) {
        PrireLin.Managers.EventManager.instance.DispatchEvent(ManagerTemplate<NewActivityManager>.instance, "MANEKINEKO_PLAY_RESP", args);
    }

    void OnGetPlayResp(params object[] args) {
        PrireLin.Managers.EventManager.instance.DispatchEvent(ManagerTemplate<NewActivityManager>.instance, "MANEKINEKO_PLAY_RESP", args);
    }
    //玩家钻石改变
    void OnPlayerGoldChange(params object[] args) {
    }
    public void ManekiNekoRedPointUpdate() {
    }


    #endregion

    #region 点击藏宝图打开面板

    /// <summary>
    /// Opens the treasure map panel once per click flag and refreshes its view. The flag is cleared
    /// before the panel opens, so repeated calls do nothing.
    /// </summary>
    public void CheckShowTreasureMap() {
        if (isOnClickBtnTreasure) {
            isOnClickBtnTreasure = false;

            GameObject go = ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/DailyActivity/TreasureMap/TreasureMapPanel", true, string.Empty, 0, null, 100, false);
            TreasureMapPanel tm = go.GetComponent<TreasureMapPanel>();
            if (null != tm) {
                tm.treasureMapView.UpdateInfo();
            }
        }
    }

    #endregion
    #endregion
}
