/*
 * Keeps every red-dot node in one tree keyed by string id, rooted at a node named "root", and lets
 * game code set counts on those nodes by id. Initialization builds the root, loads the effective
 * daily red-point config rows into two lookup maps (by id and by mask index), registers a fixed
 * hierarchy of nodes, and subscribes to an event that marks daily points already read.
 * regiestRedPoint is the single path for creating nodes: a missing parent is first registered
 * under root, so a child can name a parent that is not yet registered. Function-unit nodes are
 * keyed "FunctionUnit" plus an open index and take their counts from the static
 * RedPointEventData.mFeventype map, which updateFuncUnitNode fills even before a node exists.
 */
using System.Collections.Generic;

public class RedPointManager : ManagerTemplate<RedPointManager>
{
    /// <summary>
    /// Mirrors RedPointConstant.OFFER_TASK_RED_POINT so callers can reach it through this class;
    /// the module-daily registration below uses a literal id string instead.
    /// </summary>
    public const string OFFER_TASK_RED_POINT = RedPointConstant.OFFER_TASK_RED_POINT;
    /// <summary>
    /// Event name subscribed in _RegisterRedPoints; the handler removes itself when it runs, so the
    /// daily sweep happens once per subscription.
    /// </summary>
    public const string FIRST_UPDATE_DAILY_RED_POINTS = "FIRST_UPDATE_RED_POINTS";
    #region Prop
    /// <summary>
    /// Top of the tree, also stored in allRedPointNode under "root". The update methods return null
    /// while it is null, which holds before OnInit and after OnDispose.
    /// </summary>
    public RedPointNode rootNode;
    #endregion

    #region Private Field
    /// <summary>
    /// Effective daily rows keyed by id, which is also the node id; regiestRedPoint uses it to give
    /// a node once state when the player's daily mask for the row's index is not yet set. A later
    /// row with the same id replaces an earlier one.
    /// </summary>
    private Dictionary<string, Config.DailyRedPoint> _dailyRedPointToDailyMask = new Dictionary<string, Config.DailyRedPoint>();//key => id , value => 每日标记对象
    /// <summary>
    /// The same rows keyed by mask index, walked by _FirstUpdateDailyRedPoint; two rows sharing an
    /// index keep only the last one read.
    /// </summary>
    private Dictionary<int, Config.DailyRedPoint> _dailyMaskToDailyRedPoint = new Dictionary<int, Config.DailyRedPoint>();//key => sign , value => 每日标记对象
    /// <summary>
    /// Registry of every node by id. Lookups ignore the parent, so an id must be unique across the
    /// whole tree, and registering a known id reuses that node.
    /// </summary>
    private Dictionary<string, RedPointNode> allRedPointNode = new Dictionary<string, RedPointNode>();
    private Dictionary<int, bool> isClickDisapperDic = new Dictionary<int, bool>();
    #endregion

    #region Public Method
    public delegate void RedPointNodeConditionCheck(RedPointNode node);

    #endregion

    #region InstenceMethod
    public RedPointManager()
    {
    }
    #endregion

    #region Override
    /// <summary>
    /// Order matters: "root" must be in the registry before any registration, because a missing
    /// parent defaults to "root", and if "root" itself were absent, registering it would look up
    /// its own parent "root" again. The daily maps must be filled before registration so new daily
    /// nodes receive their once state.
    /// </summary>
    protected override void OnInit()
    {
        rootNode = new RedPointNode("root");
        // Indexer assignment instead of Add keeps a repeated OnInit from throwing on the existing
        // "root" key.
        if (allRedPointNode.ContainsKey("root"))
            allRedPointNode["root"] = rootNode;
        else
            allRedPointNode.Add("root", rootNode);

        _InitDataDailyRedPoint();

        _RegisterRedPoints();
    }

    /// <summary>
    /// 数据初始化
    /// </summary>
    private void _InitDataDailyRedPoint()
    {
        // A null table or null data list leaves both daily maps empty, so no node gets daily once
        // state and the sweep finds nothing.
        Config.DailyRedPointTbl tbl = ConfigDataManage.getInstance().DailyRedPointTbl;

        if (null != tbl && null != tbl.data)
        {
            Config.DailyRedPoint _dailyRedPoint;

            for (int i = 0; i < tbl.data.Count; i++)
            {
                _dailyRedPoint = tbl.data[i];

                // Rows with isEffective of zero or less are skipped, so they never drive once
                // state or the sweep.
                if (_dailyRedPoint.isEffective > 0)
                {
                    if (_dailyRedPointToDailyMask.ContainsKey(_dailyRedPoint.id))
                        _dailyRedPointToDailyMask[_dailyRedPoint.id] = _dailyRedPoint;
                    else
                        _dailyRedPointToDailyMask.Add(_dailyRedPoint.id, _dailyRedPoint);

                    if (_dailyMaskToDailyRedPoint.ContainsKey(_dailyRedPoint.index))
                        _dailyMaskToDailyRedPoint[_dailyRedPoint.index] = _dailyRedPoint;
                    else
                        _dailyMaskToDailyRedPoint.Add(_dailyRedPoint.index, _dailyRedPoint);
                }
            }
        }
    }
    /// <summary>
    /// Registers the static hierarchy and then subscribes to the daily event. Order decides where a
    /// parent first sits: FunctionUnit9 is placed under FunctionUnit64 here before the friend nodes
    /// name it. Had the friends come first, FunctionUnit9 would have been created under root, and
    /// the later call would re-parent it through addChildNode.
    /// </summary>
    private void _RegisterRedPoints()
    {
        /// <summary>
        /// 三个大红点分类
        /// </summary>
        _registerFatherNode();
        ///<summary>
        ///其他红点
        ///</summary> 
        _registerOther();
        ///<summary>
        ///卡牌红点
        ///</summary> 
        _registerCard();
        ///<summary>
        ///好友红点
        ///</summary> 
        _registerFriend();
        ///<summary>
        ///装备红点
        ///</summary> 
        _registerEquip();
        ///<summary>
        ///坐骑红点
        ///</summary> 
        _registerMount();
        ///<summary>
        ///翅膀红点
        ///</summary> 
        _registerWing();
        ///<summary>
        ///技能红点
        ///</summary> 
        _registerSkill();

        ///<summary>
        ///金元宝活动红点
        ///<summary>
        _registerGoldActivity();
        ///<summary>
        ///福利活动红点
        ///<summary>
        _registerWelfareActivity();
        ///<summary>
        ///开服活动红点
        ///<summary>
        _registerOpenServerActivity();

        ///<summary>
        ///组队红点
        ///<summary>
        _registerTeam();

        ///<summary>
        ///背包红点
        ///<summary>
        _registerBag();
        ///<summary>
        ///神兵天器红点
        ///<summary>
        _registerSBTQ();
        ///<summary>
        ///副本(单人副本之类一起算)
        ///</summary> 
        _registModuleDaily();
        ///<summary>
        ///八荒
        ///</summary> 
        _registerDungeonMainLine();
        ///<summary>
        ///节日活动红点(关联节日活动图标)
        ///<summary
        _registeFestivalActivityModule();
        ///<summary>
        ///任务红点
        ///</summary> 
        _registeTask();

        ///<summary>
        ///Vip红点
        ///</summary> 
        _RegisterVip();


        //事件监听
        //每日标记
        PrireLin.Managers.EventManager.instance.AddEventListener(PrireLin.Managers.EventManager.instance, FIRST_UPDATE_DAILY_RED_POINTS, _FirstUpdateDailyRedPoint);
    }

    /// <summary>
    /// Creates group nodes before any child names them; the friend nodes registered later hang
    /// under FunctionUnit9, which sits under FunctionUnit64.
    /// </summary>
    private void _registerFatherNode()
    {
        regiestRedPoint("FunctionUnit41", null, "root", false);
        regiestRedPoint("FunctionUnit64", null, "root", false);
        regiestRedPoint("FunctionUnit9", null, "FunctionUnit64", false);
    }
    private void _registerOther()
    {
        // Parents such as FunctionUnit33 are not registered beforehand, so each is created under
        // root on first use; updateFuncUnitNode later finds it by the same key and does not apply
        // the config parent.
        regiestRedPoint("AUCTION_CHANGE", null, "FunctionUnit33", false);
        regiestRedPoint("MB_JJC", null, "FunctionUnit36", false);
        regiestRedPoint("LUCKY_REWARD", null, "FunctionUnit22", false);
        regiestRedPoint("FM_MODULE_SLOT_MACHINE_EXCHANGE", null, "FunctionUnit90", false);
        regiestRedPoint("FM_MODULE_SLOT_MACHINE_REWARD", null, "FunctionUnit90", false);
        regiestRedPoint("ROLE_STONE", null, "FunctionUnit66", false);
        regiestRedPoint("CAMPWAR_GONGCHENG", null, "FunctionUnit23", false);
        regiestRedPoint("CAMPWAR_MANOR", null, "FunctionUnit23", false);

        // One refresh node per shop row, keyed "SHOP_REFRESH_" plus the row id under
        // "FunctionUnit" plus its funId; a row with id 3 and funId 50 yields SHOP_REFRESH_3 under
        // FunctionUnit50.
        Config.DataNewShopTbl tbl = ConfigDataManage.getInstance().DataNewShopTbl;
        if (tbl != null && tbl.data.Count > 0)
        {
            for (int i = 0; i < tbl.data.Count; i++)
            {
                ManagerTemplate<RedPointManager>.instance.regiestRedPoint("SHOP_REFRESH_" + tbl.data[i].id, null, "FunctionUnit" + tbl.data[i].funId, false);
            }
        }
        
    }
    private void _registerCard()
    {
        // Both card nodes share parent FunctionUnit88.
        regiestRedPoint("OS_CARD_COLLECTION", null, "FunctionUnit88", false);
        regiestRedPoint("OS_CARD_COMBINE", null, "FunctionUnit88", false);
    }
    private void _registerMount()
    {
        //骑战
        regiestRedPoint("MOUNT_MAIN", null, "FunctionUnit17", false);
        //坐骑时装
        regiestRedPoint("MOUNT_FASHION", null, "FunctionUnit17", false);
    }
    /// <summary>
    /// OS_WING is registered before its two children, so they attach to the node already under
    /// FunctionUnit12 instead of creating OS_WING under root.
    /// </summary>
    private void _registerWing()
    {
        //羽翼
        ManagerTemplate<RedPointManager>.instance.regiestRedPoint("OS_WING", null, "FunctionUnit12", false);
        //羽翼升级
        ManagerTemplate<RedPointManager>.instance.regiestRedPoint("OS_WING_LEVEL_UP", null, "OS_WING", false);
        //羽翼幻化
        ManagerTemplate<RedPointManager>.instance.regiestRedPoint("OS_WING_FASION", null, "OS_WING", false);
    }
    private void _registerSkill()
    {
        //技能
        regiestRedPoint("SKILL", null, "FunctionUnit3", false);
        //符文
        regiestRedPoint("FUWEN", null, "FunctionUnit3", false);
    }
    /// <summary>
    /// Six sibling welfare nodes, all under FunctionUnit65.
    /// </summary>
    private void _registerWelfareActivity()
    {
        //---------福利活动---------
        //每日福利
        regiestRedPoint("DD_DAILY_FULI", null, "FunctionUnit65", false);
        //在线奖励
        regiestRedPoint("DD_ONLINE_REWARD", null, "FunctionUnit65", false);
        //直购小3
        regiestRedPoint("OS_GOLD_THREE", null, "FunctionUnit65", false);
        //WIFI豪礼
        regiestRedPoint("DD_WIFI", null, "FunctionUnit65", false);
        //经验找回
        regiestRedPoint("DD_EXP_FIND", null, "FunctionUnit65", false);
        //资源找回
        regiestRedPoint("DD_RES_FIND", null, "FunctionUnit65", false);
    }
    /// <summary>
    /// The two nodes go to different parents. This call creates FunctionUnit37 under root, so
    /// updateFuncUnitNode will find it and skip regiestFuncNode, the only place that sets
    /// controlMySelf for FET_FIRST_RECHARGE (37).
    /// </summary>
    private void _registerGoldActivity()
    {
        //---------金元宝活动---------
        //首冲福利
        regiestRedPoint("ZP_FIRST_RECHARGE", null, "FunctionUnit37", false);
        //年月卡
        regiestRedPoint("YEAR_MONTH_CARD", null, "FunctionUnit73", false);
    }
    /// <summary>
    /// Three sibling nodes under FunctionUnit53.
    /// </summary>
    private void _registerSBTQ()
    {
        //---------神兵天器---------
        //神兵升级
        regiestRedPoint("GOD_WEAPON_LEVEL_UP", null, "FunctionUnit53", false);
        //神兵养成
        regiestRedPoint("GOD_WEAPON_PRATICE", null, "FunctionUnit53", false);
        //天器升级
        regiestRedPoint("GOD_ARMOR_UP_LEVEL", null, "FunctionUnit53", false);
    }
    /// <summary>
    /// Three sibling nodes under FunctionUnit1.
    /// </summary>
    private void _registerBag()
    {
        //---------背包---------
        //魂币背包
        regiestRedPoint("ROLE_DUKE", null, "FunctionUnit1", false);
        //强化背包
        regiestRedPoint("ROLE_STRENGTHEN", null, "FunctionUnit1", false);
        //转生
        regiestRedPoint("ROLE_REINCARNATION", null, "FunctionUnit1", false);
    }
    /// <summary>
    /// Six sibling equipment nodes under FunctionUnit13.
    /// </summary>
    private void _registerEquip()
    {
        //---------装备---------
        //分解
        regiestRedPoint("CRAFT_PAGE1_DECOMPOSE", null, "FunctionUnit13", false);

        //合成
        regiestRedPoint("CRAFT_PAGE2_COMPOSE", null, "FunctionUnit13", false);
        //打造(tips)
        regiestRedPoint("CRAFT_PAGE6_REFRESH", null, "FunctionUnit13", false);

        //附魂(tips)
        regiestRedPoint("CRAFT_PAGE4_ENVOTHION", null, "FunctionUnit13", false);
        // 洗练
        regiestRedPoint("CRAFT_PAGE4_ENVOTHION_RECAST", null, "FunctionUnit13", false);

        // 铸灵
        regiestRedPoint("CRAFT_PAGE10_ZHULING", null, "FunctionUnit13", false);
    }
    /// <summary>
    /// Four friend nodes under FunctionUnit9, which _registerFatherNode already placed under
    /// FunctionUnit64.
    /// </summary>
    private void _registerFriend()
    {
        //---------好友---------
        // 在线好友
        regiestRedPoint("Social2", null, "FunctionUnit9", false);
        //好友申请
        regiestRedPoint("Social3", null, "FunctionUnit9", false);
        //好友推荐
        regiestRedPoint("Social4", null, "FunctionUnit9", false);
        //添加
        regiestRedPoint("Social5", null, "FunctionUnit9", false);
    }
    /// <summary>
    /// Five sibling nodes under FunctionUnit79.
    /// </summary>
    private void _registerOpenServerActivity()
    {
        //开服活动
        regiestRedPoint("OS_SEVEN_DAY_ACT", null, "FunctionUnit79", false);
        regiestRedPoint("OS_GUILD_ACT", null, "FunctionUnit79", false);
        regiestRedPoint("OS_MOUNT_SOUL_TIMES", null, "FunctionUnit79", false);
        regiestRedPoint("OS_MOUNT_SOUL_RANK", null, "FunctionUnit79", false);
        regiestRedPoint("OS_STONE_UP_LEVEL", null, "FunctionUnit79", false);
    }
    /// <summary>
    /// A single node under FunctionUnit30, created under root on first use.
    /// </summary>
    private void _registerTeam()
    {
        //---------组队---------
        // 组队邀请
        regiestRedPoint("TEAM_CHANGE", null, "FunctionUnit30", false);
    }
    /// <summary>
    /// TASK_REDPOINT_ROOT is not registered anywhere else in this class, so the first call creates
    /// it directly under root and the other three task nodes join it.
    /// </summary>
    private void _registeTask()
    {
        //任务红点捆绑节点
         regiestRedPoint("TASK_MAIN", null, "TASK_REDPOINT_ROOT", false);
         regiestRedPoint("TASK_TAOFA", null, "TASK_REDPOINT_ROOT", false);
         regiestRedPoint("TASK_SUB", null, "TASK_REDPOINT_ROOT", false);
         regiestRedPoint("TASK_RI", null, "TASK_REDPOINT_ROOT", false);
    }
    /// <summary>
    /// VIP is registered before its two children, so they attach to the VIP node under
    /// FunctionUnit6.
    /// </summary>
    private void _RegisterVip()
    {
        //---------Vip---------
        regiestRedPoint("VIP", null, "FunctionUnit6", false);
        regiestRedPoint("VIP_NORMAL_REWARDS", null, "VIP", false);
        regiestRedPoint("VIP_DAILY_REWARDS", null, "VIP", false);
    }
    /// <summary>
    /// The last three nodes are the only ones in this registration set that pass controlMySelf
    /// true; the flag is stored on the node, and its effect is decided inside RedPointNode.
    /// </summary>
    private void _registerDungeonMainLine()
    {
        //---------八荒---------

     
        regiestRedPoint("FB_JING_DI", null, "FunctionUnit7", false);
      
        regiestRedPoint("FB_BOSS_HOME", null, "FunctionUnit7", false);

        regiestRedPoint("FB_DRAMA_DUNGEON", null, "FunctionUnit7", false);
        
        regiestRedPoint("FB_TEAM_DUNGEON", null, "FunctionUnit7", false);
      
        regiestRedPoint("GUILD_NUGGEST", null, "FunctionUnit7", true);
        
        regiestRedPoint("FB_VIP_DUNGEON", null, "FunctionUnit7", true);
       
        regiestRedPoint("FB_SINGLE_DUNGEON", null, "FunctionUnit7", true);
       
    }
    /// <summary>
    /// Most entries hang under FunctionUnit68. OS_FESTIVAL_ACT and OS_FEEDBACK_ACT are registered
    /// before the helper calls that hang children on them, so those children join nodes already
    /// under FunctionUnit68.
    /// </summary>
    private void _registeFestivalActivityModule()
    {
        //Tips:以上文件逻辑不用修改，一旦新增活动，请保证此相关逻辑
        //以下相关逻辑修改或增加时只需增加添加RegiestRedPoint方法
        //目前相关模块 FestivalActivityModular
        string fatherName = "FunctionUnit68";
        //一、七日活动
        //每周充值
        regiestRedPoint("FESTIVAL_ACTIVITY_WEEKLY_RECHARGE", null, fatherName, false);
        //投资返还
        regiestRedPoint("OS_INVEST_REWARDS", null, fatherName, false);
		//竞技充值返利
		regiestRedPoint("OS_JJ_RECHARGE", null, fatherName, false);
		// 竞技消费返利
		regiestRedPoint("OS_JJ_COST", null, fatherName, false);
        //神甲次数
        regiestRedPoint("OS_GODARMOR_TIMES", null, fatherName, false);
        //神甲排行
        regiestRedPoint("OS_GODARMOR_RANK", null, fatherName, false);
        //神兵次数
        regiestRedPoint("OS_GODWEAPON_TIMES", null, fatherName, false);
        //神兵排行
        regiestRedPoint("OS_GODWEAPON_RANK", null, fatherName, false);
        //战力基金
        regiestRedPoint("POWER_FUND", null, fatherName, false);
        //坐骑基金
        regiestRedPoint("MOUNT_FUND", null, fatherName, false);
        //羽翼基金
        regiestRedPoint("WING_FUND", null, fatherName, false);
        //天降大轮
        regiestRedPoint("BIG_WHEEL_ACTIVITY", null, fatherName, false);
        //每日基金
        regiestRedPoint("DAILY_FUND", null, fatherName, false);
        // The one entry in this group placed under FunctionUnit118 instead of fatherName.
        regiestRedPoint("CUMULATIVE_DAY_RECHARGE", null, "FunctionUnit118", false);
        //全民抢购
        regiestRedPoint("PEOPLE_BUY_ACTIVITY", null, fatherName, false);
        //砸金蛋
        regiestRedPoint("OS_BREAK_EGG", null, fatherName, false);
        //单笔充值
        regiestRedPoint("SINGLE_RECHARGE_GOLD", null, fatherName, false);
        //开服活动
        regiestRedPoint("OS_FESTIVAL_ACT", null, fatherName, false);
		// 开服反馈
		regiestRedPoint("OS_FEEDBACK_ACT", null, fatherName, false);
        regiestRedPoint("MANEKINEKO_REDPOINT", null, fatherName, false);
        regiestRedPoint("QIANZUANWHEEL_REDPOINT", null, fatherName, false);
        // Must run after OS_FEEDBACK_ACT is registered above; otherwise that node would be created
        // under root.
        _registFeedBackRedpoint();
        _registHolidayActivity();

        //动态日充值
        regiestRedPoint("DAILY_RECHARGE_GOLD", null, fatherName, false);
    }
    /// <summary>
    /// Four nodes under OS_FESTIVAL_ACT, which must already exist under FunctionUnit68 to avoid a
    /// root-level parent.
    /// </summary>
    private void _registHolidayActivity()
    {
        regiestRedPoint("HOLIDAY_ONLINE_ACT", null, "OS_FESTIVAL_ACT", false);
        regiestRedPoint("FIRST_FESTIVAL_SHOP", null, "OS_FESTIVAL_ACT", false);
        regiestRedPoint("HOLIDAY_FEEDBACK_ACT", null, "OS_FESTIVAL_ACT", false);
        regiestRedPoint("FIRST_FESTIVAL_RECHARGE", null, "OS_FESTIVAL_ACT", false);
    }
    /// <summary>
    /// Five nodes under OS_FEEDBACK_ACT, registered just before this is called.
    /// </summary>
    private void _registFeedBackRedpoint()
    {
        regiestRedPoint("FEED_BACK_WING_ACT", null, "OS_FEEDBACK_ACT", false);
        regiestRedPoint("FEED_BACK_MOUNT_ACT", null, "OS_FEEDBACK_ACT", false);
        regiestRedPoint("FEED_BACK_STONE_ACT", null, "OS_FEEDBACK_ACT", false);
        regiestRedPoint("FEED_BACK_BOSS_ACT", null, "OS_FEEDBACK_ACT", false);
        regiestRedPoint("FEED_BACK_SPECIAL_BOSS_ACT", null, "OS_FEEDBACK_ACT", false);
    }
    /// <summary>
    /// CROSS_SERVICE_BATTLE_AVAILABLE and PKZW_AVAILABLE are children of nodes registered just
    /// above them, so each gets its own sub-node under FunctionUnit82.
    /// </summary>
    private void _registModuleDaily()
    {
        regiestRedPoint("MB_RICHANG", null, "FunctionUnit81", false);
        //--------------------------------
        //跨服战特殊处理，显示为个数
        regiestRedPoint("CROSS_SERVICE_BATTLE", null, "FunctionUnit82", false);
        regiestRedPoint("CROSS_SERVICE_BATTLE_AVAILABLE", null, "CROSS_SERVICE_BATTLE", false);
        //--------------------------------
        //土城-藏宝图
        regiestRedPoint("TREASURE_MAP", null, "FunctionUnit82", false);
        //主城-攻城
        regiestRedPoint("GWGC_RICHANG", null, "FunctionUnit82", false);
        //主城-神兵夺矿
        regiestRedPoint("SJBS_RICHANG", null, "FunctionUnit82", false);
        //主城-破空之王
        regiestRedPoint("PKZW_RICHANG", null, "FunctionUnit82", false);
        //特殊处理，显示为个数
        regiestRedPoint("PKZW_AVAILABLE", null, "PKZW_RICHANG", false);
        //主城-押镖
        regiestRedPoint("DailyEscort_common", null, "FunctionUnit82", false);
        //土城-任务
        regiestRedPoint("OFFER_TASK_RED_POINT", null, "FunctionUnit82", false);
        //土城-骨灰寻宝
        regiestRedPoint("BOSS_SEARCH", null, "FunctionUnit82", false);
    }
    #endregion

    #region PublicMethod
    /*     
     * @brief 注册红点，若其父节点不存在则先注册父节点（递归注册,默认以root为父节点）
     * 
     * @param id 被注册的节点id
     * @param view 关联UI控制器
     * @param parentID 父节点id
     * @controlMySelf 只有一个自节点时，节点值为0时由自己控制，为1时有父节点控制
     */
    public RedPointNode regiestRedPoint(string id, IRedPointView view = null, string parentID = "root", bool controlMySelf = false)
    {
        // Resolves the parent first. A missing parent is registered with all defaults (no view,
        // parent "root", controlMySelf false), so registering "A" under an unknown "B" creates B
        // under root and then A under B.
        RedPointNode parentNode = null;
        if (allRedPointNode.ContainsKey(parentID))
        {
            parentNode = allRedPointNode[parentID];//获得父节点
        }
        else//父节点为空则递归注册父节点
        {
            parentNode = regiestRedPoint(parentID);
        }
        RedPointNode resultNode = null;//目标通知节点
        // An existing id reuses its node and keeps its views, so repeated registration never
        // duplicates a node, though it does overwrite controlMySelf and attach the node to the
        // parent given now.
        if (allRedPointNode.ContainsKey(id))//如果子节点已存在，则直接获取
        {
            resultNode = allRedPointNode[id];//目标通知节点已创建，则直接获取
        }
        else//创建节点，至父节点中
        {
            resultNode = new RedPointNode(id);
            allRedPointNode.Add(id, resultNode);
        }
        if (view != null)
        {
            resultNode.AddRedPoint(view);
        }

        // The parent link is cleared, update runs, and only then is the node attached to
        // parentNode; bindView follows the same order.
        resultNode.parent = null;
        resultNode.controlMySelf = controlMySelf;
        resultNode.update();
        parentNode.addChildNode(resultNode);

        // Once state is set only when this id has an effective daily row and PlayerManager reports
        // that row's mask index as not yet set at registration time.
        if (_dailyRedPointToDailyMask.ContainsKey(id) && false == ManagerTemplate<PlayerManager>.instance.isSetDailyMask(_dailyRedPointToDailyMask[id].index))
        {
            resultNode.setOnceState();
        }

        return resultNode;
    }

    /*
    * 将View与节点内容绑定设置
    * @param id 被注册的节点id
    * @param view 关联UI控制器
    */
    public RedPointNode bindView(string id, IRedPointView view = null)
    {
        // Binds a view to an already registered node without creating one.
        RedPointNode resultNode = null;

        if (allRedPointNode.ContainsKey(id))//如果子节点已存在，则直接获取
        {
            resultNode = allRedPointNode[id];//目标通知节点已创建，则直接获取
        }

        // An unknown id returns null and drops the view, so bind only after the node is
        // registered.
        if (resultNode != null)
        {
            resultNode.AddRedPoint(view);

            // The current parent is saved and re-attached, so adding a view calls update without
            // moving the node; a node with no parent stays detached.
            RedPointNode parentNode = resultNode.parent;
            // 可能init之前就设置过提醒，此时parent已不为空
            resultNode.parent = null;
            resultNode.update();

            if (parentNode != null)
            {
                parentNode.addChildNode(resultNode);
            }
        }

        return resultNode;
    }
    /// <summary>
    /// 强制父红点更新
    /// </summary>
    /// <param name="id"></param>
    /// <param name="value"></param>
    /// <returns></returns>
    public RedPointNode ForceUpdateRedPoint(string id, bool value)
    {
        // Returns null before OnInit or after OnDispose, and for unknown ids. true becomes 1 and
        // false 0, passed to ForceUpdateNum rather than to the updateNum used by updateRedPoint.
        if (rootNode == null)
            return null;
        RedPointNode resultNode = null;//目标通知节点
        if (allRedPointNode.ContainsKey(id))//如果子节点已存在，则直接获取
        {
            resultNode = allRedPointNode[id];//目标通知节点已创建，则直接获取
        }

        if (resultNode != null)
        {
            resultNode.ForceUpdateNum(value ? 1 : 0);
        }

        return resultNode;
    }
    /// <summary>
    /// 更新红点
    /// </summary>
    /// <param name="id"></param>
    /// <param name="value"></param>
    /// <returns></returns>
    public RedPointNode updateRedPoint(string id, bool value)
    {
        // Unknown ids are ignored and return null; this never creates a node. The bool maps to 1
        // or 0.
        if (rootNode == null)
            return null;
        RedPointNode resultNode = null;//目标通知节点
        if (allRedPointNode.ContainsKey(id))//如果子节点已存在，则直接获取
        {
            resultNode = allRedPointNode[id];//目标通知节点已创建，则直接获取
        }

        if (resultNode != null)
        {
            resultNode.updateNum(value ? 1 : 0);
        }

        return resultNode;
    }

    /// <summary>
    /// 根据数值更改节点值
    /// </summary>
    /// <param name="id"></param>
    /// <param name="num"></param>
    /// <returns></returns>
    public RedPointNode updateRedPoint(string id, int num)
    {
        // Passes the count unchanged, so 3 pending items give updateNum(3); the bool overload can
        // only pass 0 or 1.
        if (rootNode == null)
            return null;

        RedPointNode resultNode = null;//目标通知节点
        if (allRedPointNode.ContainsKey(id))//如果子节点已存在，则直接获取
        {
            resultNode = allRedPointNode[id];//目标通知节点已创建，则直接获取
        }

        if (resultNode != null)
        {
            resultNode.updateNum(num);
        }

        return resultNode;
    }

    /// <summary>
    /// 红点一次性显示，调查过后节点不再显示
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public RedPointNode openOnceState(string id)
    {
        // Unlike the update methods, this does not check rootNode, and it still writes the day
        // stamp when the id is unknown.
        RedPointNode resultNode = null;
        if (allRedPointNode.ContainsKey(id))
        {
            resultNode = allRedPointNode[id];
        }
        //板块内部的红点绝对判断
        int val = (System.DateTime.UtcNow - new System.DateTime(2010, 1, 1, 0, 0, 0, 0)).Days;
        // The stored value is a whole-day count since a fixed UTC epoch, kept in PlayerPrefs under
        // the player id, the node id and a fixed suffix; a key never written reads as 0.
        int day = UnityEngine.PlayerPrefs.GetInt(ManagerTemplate<PlayerManager>.instance.player.id + id + "_dailyRedPoint");
        // Only the first call on a given UTC day sets once state. With a stored 5000 and today
        // 5001, the stamp becomes 5001 and setOnceState runs; a second call that day finds them
        // equal and does nothing.
        if (day != val)
        {
            UnityEngine.PlayerPrefs.SetInt(ManagerTemplate<PlayerManager>.instance.player.id + id + "_dailyRedPoint", val);
            if (resultNode != null)
            {
                resultNode.setOnceState();
            }
        }
        return resultNode;
    }

    public bool OnceRedPointBeenClick(string id)
    {
        // Reads the same key as openOnceState without writing it, returning true only when that
        // stamp equals today's day count.
        int val = (System.DateTime.UtcNow - new System.DateTime(2010, 1, 1, 0, 0, 0, 0)).Days;
        int day = UnityEngine.PlayerPrefs.GetInt(ManagerTemplate<PlayerManager>.instance.player.id + id + "_dailyRedPoint");
        if (day != val)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 解除只能点击一次
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public bool DisableOnceState(string id)
    {
        RedPointNode resultNode = null;
        if (allRedPointNode.ContainsKey(id))
        {
            resultNode = allRedPointNode[id];
        }

        // False for an unknown id; otherwise whatever OnRead reports.
        return (resultNode != null && resultNode.OnRead());
    }


    public void OnClickDailyRedPoint(string id)
    {
        // Only ids with an effective daily row are handled; any other id does nothing.
        if (_dailyRedPointToDailyMask.ContainsKey(id))
        {
            int sign = _dailyRedPointToDailyMask[id].index;

            //未保存则保存
            if (false == ManagerTemplate<PlayerManager>.instance.isSetDailyMask(sign))
            {
                // The index is cast to byte, so only values from 0 to 255 keep their value.
                ManagerTemplate<PlayerManager>.instance.SetDailyMask((byte)sign);
            }

            RedPointNode resultNode = null;
            if (allRedPointNode.ContainsKey(id))
            {
                resultNode = allRedPointNode[id];
            }

            if (resultNode != null)
            {
                //已读
                resultNode.OnRead();
            }
        }
    }

    private bool _DailyRedPointClicked(Config.DailyRedPoint dailyRedPoint)
    {
        // Returns true when the point counts as read: a null row, a mask already set, or a
        // positive openIndex whose UI is not open, in which case the mask is saved too. It returns
        // false only for an unset mask whose openIndex is zero or below or whose UI is open.
        bool result = true;

        if (null != dailyRedPoint && false == ManagerTemplate<PlayerManager>.instance.isSetDailyMask(dailyRedPoint.index))
        {
            if (dailyRedPoint.openIndex <= 0 || ManagerTemplate<PlayerManager>.instance.isOpenUI(dailyRedPoint.openIndex))
            {
                result = false;//消失条件符合，红点还没消失
            }
            else
            {
                //保存每日标记
                ManagerTemplate<PlayerManager>.instance.SetDailyMask((byte)dailyRedPoint.index);
            }
        }

        return result;
    }

    /// <summary>
    /// 每日标记处理
    /// </summary>
    /// <param name="args"></param>
    private void _FirstUpdateDailyRedPoint(params object[] args)
    {
        // Unsubscribes first, so later firings of the event do not repeat the sweep.
        PrireLin.Managers.EventManager.instance.RemoveEventListener(PrireLin.Managers.EventManager.instance, FIRST_UPDATE_DAILY_RED_POINTS, _FirstUpdateDailyRedPoint);

        Dictionary<int, Config.DailyRedPoint>.KeyCollection keys = _dailyMaskToDailyRedPoint.Keys;
        if (null != keys)
        {
            Config.DailyRedPoint _dailyRedPoint;
            int sign;
            RedPointNode resultNode = null;

            // Rows judged read get OnRead on their node; rows still unread keep the once state set
            // during registration.
            foreach (int k in keys)
            {
                sign = k;
                _dailyRedPoint = _dailyMaskToDailyRedPoint[sign];
                if (_DailyRedPointClicked(_dailyRedPoint))
                {
                    if (allRedPointNode.ContainsKey(_dailyRedPoint.id))
                    {
                        resultNode = allRedPointNode[_dailyRedPoint.id];
                    }

                    if (resultNode != null)
                    {
                        //已读
                        resultNode.OnRead();
                    }
                }
            }
        }
    }
    #endregion
    #region UnitPanel

    /// <summary>
    /// 取得id功能单元的红点节点,如果还没有创建，将新建，
    /// </summary>
    /// <param name="openIndex"></param>
    /// <param name="num"></param>
    /// <param name="front"></param>
    /// <returns></returns>
    public RedPointNode updateFuncUnitNode(int openIndex, int num, bool front = true)
    {
        // The count is stored before any check, so a unit not yet present locally keeps its count,
        // and regiestFuncNode applies it once the node is created.
        RedPointEventData.mFeventype[(RedPointEventData.FuncType)openIndex] = num;
            
		// Returns null without touching the tree when UIManager reports the function absent.
		if(!UIManager.instance.IsFunctionExistById(openIndex))//只检测本地开启的状态
		{
			return null;
		}
		
        RedPointNode resultNode = null;
        if (allRedPointNode.ContainsKey("FunctionUnit" + openIndex))//如果子节点已存在，则直接获取
        {
            resultNode = allRedPointNode["FunctionUnit" + openIndex];//目标通知节点已创建，则直接获取
        }
        // Creates the node from config only when it is missing; if getFuncCFG finds nothing,
        // regiestFuncNode returns null and no update happens.
        if (resultNode==null)//节点未创建，先创建节点
        {
            Config.FuncCfg cfg = getFuncCFG(openIndex);
            resultNode = this.regiestFuncNode(cfg);
        }
        if (resultNode != null)
        {
            // On a node created just above, this repeats the same count that regiestFuncNode
            // already applied from mFeventype.
            resultNode.updateNum(num);
        }

        return resultNode;
    }
    public RedPointNode regiestFuncNode(Config.FuncCfg cfg, IRedPointView hint = null)
    {
        RedPointNode result = null;

        if (cfg == null)
            return null;
        // A config whose parentId equals its own openIndex goes under root; otherwise it goes
        // under "FunctionUnit" plus parentId. With openIndex 12 and parentId 41 the node is
        // FunctionUnit12 under FunctionUnit41.
        if (cfg.parentId != cfg.openIndex)
        {
            result = this.regiestRedPoint("FunctionUnit" + cfg.openIndex, hint, "FunctionUnit" + cfg.parentId);
        }
        else
        {
            result = regiestRedPoint("FunctionUnit" + cfg.openIndex, hint);
        }
        // Only the first-recharge unit gets controlMySelf, overriding the false set by
        // regiestRedPoint.
        if (cfg.openIndex == (int)RedPointEventData.FuncType.FET_FIRST_RECHARGE)
        {
            result.controlMySelf = true;
        }
        // The count falls back to 0 when none is stored, so a unit created before any update shows
        // nothing.
        int num = 0;
        if(RedPointEventData.mFeventype.ContainsKey((RedPointEventData.FuncType)cfg.openIndex))
        {
            num = RedPointEventData.mFeventype[(RedPointEventData.FuncType)cfg.openIndex];
        }

        result.updateNum(num);
        return result;
    }

    /// <summary>
    /// 移除红点节点
    /// </summary>
    /// <param name="node"></param>
    public void RemoveNode(RedPointNode node)
    {
        // Only a node with a parent is detached and removed from the registry. Only its own id
        // leaves allRedPointNode; ids of its descendants stay there.
        if (node.parent != null)
        {
            node.parent.removeChildById(node.id);

            if (allRedPointNode.ContainsKey(node.id))
            {
                allRedPointNode.Remove(node.id);
            }
        }
    }

    /// <summary>
    /// 获取红点节点
    /// </summary>
    /// <param name="nodeName"></param>
    /// <returns></returns>
    public RedPointNode getNode(string nodeName)
    {
        RedPointNode node = null;
        // Returns null for an unknown name rather than throwing.
        if (allRedPointNode.ContainsKey(nodeName))
            node = this.allRedPointNode[nodeName];
        return node;
    }

    /// <summary>
    /// 通过openIndex获取功能单元的功能列表的配置
    /// </summary>
    /// <returns></returns>
    public Config.FuncCfg getFuncCFG(int openIndex)
    {
        // Linear scan over every function group; the first config with a matching openIndex wins,
        // and null means no match.
        foreach (FunctionGroup g in UIManager.instance.FunctionGroupList)
        {
            foreach (Config.FuncCfg c in g.functionlist)
            {
                if (c.openIndex == openIndex)
                    return c;
            }
        }
        return null;
    }
    #endregion
    #region Override
    protected override void OnDispose()
    {
        // Nulling rootNode makes the update methods return null. The daily maps and the static
        // mFeventype are not cleared here; OnInit overwrites the maps by key.
        rootNode = null;
        allRedPointNode.Clear();
    }
    #endregion
};

/// <summary>
/// Pairs a function type with a count and owns a process-wide static map of the latest count per
/// type, which updateFuncUnitNode writes and regiestFuncNode reads.
/// </summary>
public class RedPointEventData
{
    //根据定义的功能红点id处理
    public enum FuncType
    {
        /// <summary>
        /// As the first member with no initializer, FET_NON takes the value 0.
        /// </summary>
        FET_NON,
        FET_VITALITY = 11, //活力点满
        FET_MAIL = 2,//邮件
        FET_WEEKTAKE = 10,//每日福利
        FET_DUNGEONBOSS = 19,//世界boss
        FET_DUNGEONFLOOR = 25,//爬塔
        FET_DUNGEON = 7,//八荒系统

        FET_EXP = 40,//经验找回
        FET_MISHU = 18,//个人密书
        FET_BOSSHOME = 39,//个人boss
        FET_GONGCHENG = 23,//攻城战
        FET_AREA = 5,//联盟领地
        FET_ARENA = 36,//竞技场
        FET_LUCK = 22,//幸运奖励
        FET_GUILD = 32,//联盟红点
        FET_CRAFT = 13,//装备系统
        FET_LOGIN_GIFT = 57,//登录有礼
        FET_ONLINE_GIFT = 45,//登录在线
        FET_WIFI_GIFT = 46,//wifi礼包
        FET_MYTH_SHOP = 50,//神话商店刷新功能
        FET_MORE = 41,           //更多功能
        FET_RIDE = 17,//坐骑系统
        FET_WING = 12,//羽翼系统
        FET_TITLE = 54,//称号系统
        FET_OPEN_ACTIVITY = 58,     //开服活动
        FET_FIRST_RECHARGE = 37,    //首冲
        FET_MOUNT_ACT = 67,     //坐骑找回入口
        FET_B0SS_ACT = 70,      //Boss找回入口
        FET_BLOOD_B0SS_ACT = 70,    //血色boss找回
        FET_STONE_ACT = 69,     //印记找回入口
        FET_WING_ACT = 71,      //羽翼找回入口
        FET_FEED_BACK_COM_ACT = 76,  // 反馈入口通用图标
        FET_OPEN_SERVICE_ACT = 61,  // 开服活动相关图标

        /// <summary>
        /// Members are not in numeric order and several exceed 62, so FET_END is neither a count
        /// nor an upper bound.
        /// </summary>
        FET_END = 62,//界面这里保留62值功能不变化
    };

    public FuncType _FunctionType;  // 功能类型
    public int nData = 0;  // 返回数据

    /// <summary>
    /// Static, so counts survive RedPointManager disposal until Clear runs; keys come from casting
    /// open indexes, so they need not be named members.
    /// </summary>
    public static Dictionary<FuncType, int>  mFeventype = new Dictionary<FuncType, int>();
    public RedPointEventData()
    {
    }
    public RedPointEventData(FuncType ty, int data)
    {
        _FunctionType = ty;
        nData = data;
        // Overwrites any earlier count for the same type in the shared map.
        mFeventype[ty] = data;
    }
    public static void Clear()
    {
        // The only place the shared count map is emptied.
        mFeventype.Clear();
    }
};
