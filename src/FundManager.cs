/*
 * Keeps the client's view of grow funds and daily recharge activities. It listens for server
 * responses and player property updates, combines that data with config rows into FundTemplate
 * objects held in templateList, and pushes them to the UI through the "FUND_INFO" notification and
 * red-point updates. Grow-fund templates are stored with type 0 and subType set to the config fund
 * type. Daily recharge templates use type 1 and the activity config type, and each converter
 * reuses an existing entry for its pair, so the list holds at most one template per pair.
 * Purchases and reward claims go out through RechargeManager or direct protocol requests, and
 * OnInit must run before any lookup because it caches the config tables and the level and power
 * baselines.
 */
using System.Collections.Generic;
using Config;
using PrireLin.Managers;
using NetProtocol;
using PureMVC.Patterns;

public class FundManager :ManagerTemplate<FundManager>
{
    /// <summary>
    /// Config tables cached in OnInit. Every grow-fund lookup below scans these lists in order and
    /// returns the first match, or null when nothing matches.
    /// </summary>
    private DataGrowFundTbl dataGrowFundTbl;
    private DataGrowFundRewardTbl dataGrowFundRewardTbl;

    /// <summary>
    /// Templates built by the convertToTemplate overloads. Entries are updated in place rather than
    /// replaced, so references already handed to the UI see later changes.
    /// </summary>
    private List<FundTemplate> templateList = new List<FundTemplate>();

    /// <summary>
    /// Last seen power and level. lv only ever rises, so a property update refreshes level
    /// conditions only when the level actually grows, while power is re-applied on every update.
    /// </summary>
    private int maxPower;
    private int lv;

    #region 每日充值

    public bool CumulativeDailyRechargeFinish { get { return cumulativeDailyRechargeFinish; } }
	/// <summary>
	/// True only after a cumulative recharge response in which every tier is already collected;
	/// false before any response arrives.
	/// </summary>
	private bool cumulativeDailyRechargeFinish = false;
    
    public NetProtocol.CumulativeDayRechargeResp CumulativeDayRecharge
    {
        get
        {
            return cumulativeDayRechargeResp;
        }
    }
    
    public NetProtocol.FundDayRechargeResp FundDayRecharge
    {
        get
        {
            return fundDayRechargeResp;
        }

    }

    /// <summary>
    /// Last daily recharge response, set each time it is converted into a template.
    /// </summary>
    public NetProtocol.FundDayRechargeResp LevelFundInfo;
    private NetProtocol.CumulativeDayRechargeResp cumulativeDayRechargeResp;
    private NetProtocol.FundDayRechargeResp fundDayRechargeResp;
    private NetProtocol.PlayerGrowFundResp playerGrowFundResp;
    #endregion



    /// <summary>
    /// Registers the four protocol handlers, caches the config tables and takes the level and power
    /// baselines. PlayerManager.me is read directly here, so the player must be loaded before init.
    /// </summary>
    protected override void OnInit()
    {
        ProtocolManager.instance.AddProtocolListent((int)NetProtocol.CS.GROW_FUND_RESP, new EventListener(OnPlayerGrowFundResp));
        ProtocolManager.instance.AddProtocolListent((int)NetProtocol.SC.UPDATE_PLAYER_PROPERTY, new EventListener(UpdateRewardStatus));
        ProtocolManager.instance.AddProtocolListent((int)NetProtocol.SC.CUMULATIVE_RECHARGE_RESP, new EventListener(onCumulativeDailyRechargeResp));
        ProtocolManager.instance.AddProtocolListent((int)NetProtocol.SC.LEVEL_FUND_RECHARGE_RESP, new EventListener(onFundDayRechargeResp));
        dataGrowFundTbl = ConfigDataManage.getInstance().DataGrowFundTbl;
        dataGrowFundRewardTbl = ConfigDataManage.getInstance().DataGrowFundRewardTbl;

        maxPower = PlayerManager.me.power;
        lv = PlayerManager.me.lv;
    }

    protected override void OnDispose()
    {
        ProtocolManager.instance.RemoveProtocolListent((int)NetProtocol.CS.GROW_FUND_RESP, new EventListener(OnPlayerGrowFundResp));
        ProtocolManager.instance.RemoveProtocolListent((int)NetProtocol.SC.UPDATE_PLAYER_PROPERTY, new EventListener(UpdateRewardStatus));
        ProtocolManager.instance.RemoveProtocolListent((int)NetProtocol.SC.CUMULATIVE_RECHARGE_RESP, new EventListener(onCumulativeDailyRechargeResp));
        ProtocolManager.instance.RemoveProtocolListent((int)NetProtocol.SC.LEVEL_FUND_RECHARGE_RESP, new EventListener(onFundDayRechargeResp));
    }

    public CfgGrowFund getCfgGrowFund(int id)
    {
        return dataGrowFundTbl.data.Find(e => e.id == id);
    }

    /// <summary>
    /// Returns the first fund row of the given type; getFundTemplate passes a subtype here, so only
    /// that first row is ever used for its fallback template.
    /// </summary>
    public CfgGrowFund getCfgGrowFundByType(int type)
    {
        return dataGrowFundTbl.data.Find(e => e.type == type);
    }

    /// <summary>
    /// All reward rows of one fund, in table order; the grow-fund converter builds one reward entry
    /// per row.
    /// </summary>
    public List<CfgGrowFundReward> getCfgGrowFundRewardByFundId(int fundId)
    {
        return dataGrowFundRewardTbl.data.FindAll(e => e.fundId == fundId);
    }

    public CfgGrowFundReward getCfgGrowFundRewardById(int id)
    {
        return dataGrowFundRewardTbl.data.Find(e => e.id == id);
    }

    public List<CfgGrowFund> getCfgGrowFundByBuyType(int buyType)
    {
        return dataGrowFundTbl.data.FindAll(e => e.buyType == buyType);
    }

    /// <summary>
    /// Returns the product id of the first fund whose cost equals money, or an empty string when no
    /// fund costs that amount.
    /// </summary>
    public string GetProductIdByMoney(int money)
    {
        for (int index = 0; index < dataGrowFundTbl.data.Count; index++)
        {
            if (dataGrowFundTbl.data[index].cost == money)
                return dataGrowFundTbl.data[index].proId; 
        }

        return string.Empty;
    }

    /// <summary>
    /// The parameter is matched against the fund id, not a list position; an empty string means no
    /// fund has that id.
    /// </summary>
    public string GetProductIdByIndex(int index)
    {
        for (int i = 0; i < dataGrowFundTbl.data.Count; i++)
        {
            if (dataGrowFundTbl.data[i].id == index)
            {
                return dataGrowFundTbl.data[i].proId;
            }    
        }

        return string.Empty;
    }

    //每日充值返利结果
    void onFundDayRechargeResp(params object[] args)
    {
        // args[0] is the result code, 0 meaning success, and args[1] the payload; any other code
        // leaves the stored response and templates unchanged.
        if (args != null && args.Length > 1 && (int)args[0] == 0)
        {
            fundDayRechargeResp = args[1] as NetProtocol.FundDayRechargeResp;
            var template = convertToTemplate(fundDayRechargeResp);
            // A null template means no daily recharge activity config exists, so nothing is sent
            // to the UI.
            if (template != null)
                Facade.Instance.SendNotification("FUND_INFO", template);
        }
    }

    //每日累计充值结果
    void onCumulativeDailyRechargeResp(params object[] args)
    {
        // Only successful responses are stored. The finish flag and red point are recalculated
        // before the event is dispatched, so listeners read the new state.
        if (args != null && args.Length > 1 && (int)args[0] == 0)
        {
            cumulativeDayRechargeResp = args[1] as NetProtocol.CumulativeDayRechargeResp;
            this.CumulativeDailyRechargeRedPoint();
            EventManager.instance.DispatchEvent(ManagerTemplate<FundManager>.instance, "EVENT_DAILY_CUMULATIVE_RECHARGE");
            
        }
    }

    /// <summary>
    /// Sets the finish flag and the cumulative recharge red point from the stored response. The
    /// flag starts true and drops at any tier not yet collected, so an empty tier list counts as
    /// finished. The loop stops at the first claimable tier, so the count is only 0 or 1: tiers
    /// GOT_IT, CAN_RECEIVE, NOT_RECEIVE give a false flag and a count of 1.
    /// </summary>
    void CumulativeDailyRechargeRedPoint()
    {
        int cumulativeDayRechargeRedPointCount = 0;
        if (cumulativeDayRechargeResp != null)
        {
            cumulativeDailyRechargeFinish = true;
            for (int index = 0; index < cumulativeDayRechargeResp.activity_info.Length; index++)
            {
                if (cumulativeDayRechargeResp.activity_info[index].p_state != (int)NetProtocol.FundPacket.ReceiveState.GOT_IT)
                    cumulativeDailyRechargeFinish = false;
                if (cumulativeDayRechargeResp.activity_info[index].p_state == (int)NetProtocol.FundPacket.ReceiveState.CAN_RECEIVE)
                {
                    cumulativeDayRechargeRedPointCount++;
                    break;
                }
            }
        }
        else
        {
            this.cumulativeDailyRechargeFinish = false;
        }
        
        // Dispatched after the flag is set, so handlers of the player function list read the
        // updated CumulativeDailyRechargeFinish that DailyRechargeFunctionShow depends on.
        EventManager.instance.DispatchEvent(ManagerTemplate<PlayerManager>.instance, PlayerManager.PLAYER_GET_OWN_FUNC_LIST);
        ManagerTemplate<RedPointManager>.instance.updateRedPoint("CUMULATIVE_DAY_RECHARGE", cumulativeDayRechargeRedPointCount);
    }

    /// <summary>
    /// On a successful property update, pushes the current level into the bought grow-fund
    /// templates if it rose, then the current power, so their reward states and red points are
    /// rechecked.
    /// </summary>
    private void UpdateRewardStatus(params object[] objs)
    {
        if (objs != null && objs.Length > 1)
        {
            int result = (int)objs[0];
            if (result == 0)
            {
                if (PlayerManager.me != null)
                {
                    // Example: with a baseline of 40, an update at level 41 refreshes level
                    // conditions and sets lv to 41. A second update still at 41 skips the level
                    // pass.
                    if (PlayerManager.me.lv > lv)
                    {
                        lv = PlayerManager.me.lv;
                        UpdateRewardStatus(lv, (int)FundProtocol.CurrencyType.Level);
                    }

                    maxPower = PlayerManager.me.power;
                    UpdateRewardStatus(maxPower, (int)FundProtocol.CurrencyType.Power);
                }
            }
        }
    }

    /// <summary>
    /// A successful grow-fund response rebuilds the grow-fund templates and notifies the UI; other
    /// result codes are ignored.
    /// </summary>
    void OnPlayerGrowFundResp(params object[] objs)
    {
        if (objs != null && objs.Length > 1)
        {
            int result = (int)objs[0];
            if (result == 0)
            {
                PlayerGrowFundResp p = objs[1] as PlayerGrowFundResp;
                convertToTemplate(p);
            }
        }
    }

    /// <summary>
    /// Only WILL_FUND daily recharge tiers shown with a recharge button are bought, by tier id
    /// through RechargeManager; anything else does nothing.
    /// </summary>
    public void buyFundChild(FundTemplateReward reward)
    {
        int fundType = reward.fundType;
        switch (fundType)
        {
            case (int)FundType.WILL_FUND:
                {
                    if (reward.way == FundTemplateReward.FundTemplateRewardWay.BTN_RECHARGE && reward.fundSubType == (int)NetProtocol.ActType.DailyRechargeType)
                        ManagerTemplate<RechargeManager>.instance.BuyDailyFun(reward.id);
                }
                break;
        }
    }

    /// <summary>
    /// For ONCE_FUND templates, daily buy types go through RechargeManager and permanent ones send
    /// a grow-fund buy request directly. Other fund types and buy types are ignored.
    /// </summary>
    public void buyFund(FundTemplate template)
    {
        int fundType = template.type;
        switch (fundType)
        {
            case (int)FundType.ONCE_FUND:
                {
                    if (template.buyType == (int)FundProtocol.BuyType.DAILY)
                        ManagerTemplate<RechargeManager>.instance.BuyFund(template.id);
                    else if (template.buyType == (int)FundProtocol.BuyType.PERMANENT)
                        requestBuyPermanent(template);
                }
                break;
        }
    }

    /// <summary>
    /// The request is sent only when the template id still exists in the fund config. The id is
    /// narrowed to short for the protocol, so fund ids must stay within that range.
    /// </summary>
    private void requestBuyPermanent(FundTemplate template)
    {
        CfgGrowFund cfg = this.getCfgGrowFund(template.id);
        if (cfg != null)
        {
            PlayerGrowFundBuyReq req = new PlayerGrowFundBuyReq();
            req.id = (short)(template.id);
            ProtocolManager.instance.SendMessage((int)CS.GROW_FUND_BUY_REQ, req);
        }
    }

    /// <summary>
    /// Sends one claim per reward, in list order, with no status check here. Each goes through
    /// getFundReward, so only ONCE_FUND rewards produce requests.
    /// </summary>
    internal void oneKeyReward(FundTemplate template)
    {
        List<FundTemplateReward> list = template.rewardList;
        foreach (FundTemplateReward reward in list)
        {
            this.getFundReward(reward);
        }
    }

    /// <summary>
    /// Only ONCE_FUND rewards send a claim request; WILL_FUND and any other type do nothing here.
    /// </summary>
    public void getFundReward(FundTemplateReward reward)
    {
        switch (reward.fundType)
        {
            default: break;
            case (int)FundType.ONCE_FUND:
                requestPlayerGrowFundRewardReq(reward);
                break;
            case (int)FundType.WILL_FUND:
                break;
        }
    }

    void requestPlayerGrowFundRewardReq(FundTemplateReward reward)
    {
        PlayerGrowFundRewardReq req = new PlayerGrowFundRewardReq();
        // The reward id is narrowed to short for the protocol, so reward ids must fit in that
        // range.
        req.id = (short)(reward.id);
        ProtocolManager.instance.SendMessage((int)(CS.GROW_FUND_REWARD_REQ), req);
    }

    /// <summary>
    /// A stored grow-fund response is converted again first, which refreshes those templates and
    /// re-sends FUND_INFO for each. If nothing matches and the type is ONCE_FUND, a template is
    /// built from the first config row of that subtype with buy status 0, unlike the 1 used for
    /// funds in the server response, and is added to templateList. Any other type with no match
    /// returns null.
    /// </summary>
    public FundTemplate getFundTemplate(int type, int subType)
    {
        if (playerGrowFundResp != null)
        {
            convertToTemplate(playerGrowFundResp);
        }

        FundTemplate template = this.templateList.Find(e => e.type == type && e.subType == subType);
        if (template == null)
        {
            switch (type)
            {
                default: break;
                case (int)FundType.ONCE_FUND:
                    CfgGrowFund fund = this.getCfgGrowFundByType(subType);
                    if (fund == null)
                    {
                        template = null;
                    }
                    else
                    {
                        template = this.convertToTemplate(fund, null, 0);
                    }
                    break;
            }
        }

        return template;
    }

    FundTemplate getFunTemplateInList(int fundType, int subType)
    {
        return templateList.Find(e => e.type == fundType && e.subType == subType);
    }

    void convertToTemplate(PlayerGrowFundResp resp)
    {
        // The response is kept so getFundTemplate can rebuild from it later. Each listed fund is
        // then converted with its received reward ids and buy status 1, and sent to the UI.
        playerGrowFundResp = resp;
        if (resp.funds != null)
        {
            foreach (GrowFundInfo info in resp.funds)
            {
                CfgGrowFund fund = this.getCfgGrowFund(info.fund_id);
                if (fund == null)
                    break;

                FundTemplate template = this.convertToTemplate(fund, info.reward, 1);
                Facade.Instance.SendNotification("FUND_INFO", template);
            }
        }
    }

    //返回每日充值返利
    FundTemplate convertToTemplate(FundDayRechargeResp fundDayRechargeResp)
    {
        //获取每日充值返利的配置信息
        NewRechargeConsumeActivityConfig config = ManagerTemplate<NewActivityManager>.instance.getNewRechargeConsumeActivityCfgByType((int)ActType.DailyRechargeType);
        // Without the daily recharge activity config no template is built and null is returned.
        if (config == null)
            return null;
        // Reuses or creates the type 1 template for this activity and overwrites its header. Its
        // status is always the not-bought value, and isDailyReset is set.
        FundTemplate template = this.getFunTemplateInList(1, config.type);
        if (template == null)
        {
            template = new FundTemplate();
            this.templateList.Add(template);
        }
        template.id = config.id;
        template.desc = config.desc ;
        template.buyDesc = config.actDesc;
        template.directReturnDesc = config.actDesc;
        template.type = 1;
        template.subType = config.type;
        template.name = config.name;

        template.status = (int)NetProtocol.E_RechargeStates.STATES_OF_RECHARGE_TYPE_NO_BUY;
        template.isDailyReset = true;
        //设置时间
        template.startTime = getTime(config.openCondition);
        // Start and end come from the activity's open and close conditions, converted by getTime.
        template.endTime = getTime(config.closeCondition);

        int redPointCount = 0;
        List<FundTemplateReward> rewardList = new List<FundTemplateReward>();

        LevelFundInfo = fundDayRechargeResp;

        //动态获取每个挡位
        foreach (var value in fundDayRechargeResp.activity_info )
        {
            // Each tier's reward config is looked up by the tier id. Description, conditions and
            // goods come from that config, while state, goal and progress come from the server.
            RechargeConsumeActivityRewardData rewardData = ManagerTemplate<NewActivityManager>.instance.GetRechargeConsumeActivityRewardConfig(value.id);

            FundTemplateReward templateReward = new FundTemplateReward();
            templateReward.fundId = config.id;
            templateReward.id = value.id;
            templateReward.desc = rewardData.desc;

            templateReward.fundType = template.type;
            templateReward.fundSubType = template.subType;
            templateReward.way = FundTemplateReward.FundTemplateRewardWay.BTN_RECHARGE;
            // The server's p_state is used unchanged, and each claimable tier raises
            // redPointCount.
            templateReward.status = (int)value.p_state;
            templateReward.timesLimit = true;
            if (templateReward.status == (int)NetProtocol.FundPacket.ReceiveState.CAN_RECEIVE)
                redPointCount++;
            
            templateReward.goal = value.max;
            templateReward.process = value.progress;

            List<FundRewardCondition> rewardConds = new List<FundRewardCondition>();
            foreach (RechargeConsumeActivityCondition cond in rewardData.conditions)
            {
                FundRewardCondition rewardCond = new FundRewardCondition();
                rewardCond.type = cond.conditionType;
                rewardCond.id = cond.conditionType;
                // Every condition of a tier shows the tier's server progress as its current value,
                // not a player property.
                rewardCond.currencyValue = value.progress;
                rewardCond.value = cond.value;
                rewardConds.Add(rewardCond);
            }
            templateReward.rewardConditionList = rewardConds;

            List<FundTemplateRewardGoods> rewards = new List<FundTemplateRewardGoods>();
            {
                // Goods come from the rewardGoods entry whose career matches the player's, so each
                // career sees its own set.
                foreach (RechargeConsumeActivityRewardGoods gift in rewardData.rewardGoods.Find(e => e.career == PlayerManager.me.career).goods)
                {
                    FundTemplateRewardGoods templateRewardGoods = new FundTemplateRewardGoods();
                    templateRewardGoods.id = gift.goodsId;
                    templateRewardGoods.num = gift.number;
                    templateRewardGoods.bind = gift.bind;
                    rewards.Add(templateRewardGoods);
                }
            }

            templateReward.rewardGoodsList = rewards;
            rewardList.Add(templateReward);
        }

        template.rewardList = rewardList;

        // Example: tiers in states CAN_RECEIVE, NOT_RECEIVE and GOT_IT give a count of 1, so
        // DAILY_FUND is turned on. With every tier collected it is turned off.
        ManagerTemplate<RedPointManager>.instance.updateRedPoint("DAILY_FUND", redPointCount > 0);

        return template;
    }

    /// <summary>
    /// Both checks read the ONCE_FUND template whose subtype is the currency type, and
    /// getFundTemplate may build it from config if it is missing.
    /// </summary>
    public bool LevelFundAllReceive()
    {
        return FundReceiveStateCheck((int)FundProtocol.CurrencyType.Level);
    }

    public bool PowerFundAllReceive()
    {
        return FundReceiveStateCheck((int)FundProtocol.CurrencyType.Power);
    }

    /// <summary>
    /// True only when a template exists and none of its rewards is CAN_RECEIVE or NOT_RECEIVE. An
    /// empty reward list counts as all received; a missing template or reward list returns false.
    /// </summary>
    private bool FundReceiveStateCheck(int type)
    {
        var fundPacket = getFundTemplate((int)FundType.ONCE_FUND, type);
        if (fundPacket == null || fundPacket.rewardList == null)
            return false;

        for (int i = 0; i < fundPacket.rewardList.Count; i++)
        {
            if (fundPacket.rewardList[i].status == (int)NetProtocol.FundPacket.ReceiveState.CAN_RECEIVE 
                || fundPacket.rewardList[i].status == (int)NetProtocol.FundPacket.ReceiveState.NOT_RECEIVE)
            {
                return false;
            }
        }

        return true;
    }

    //返回每日累计充值
    FundTemplate convertToTemplate(CumulativeDayRechargeResp cumulativeDayRechargeResp)
    {
        // Same construction as the daily recharge converter, but for the cumulative recharge
        // activity. myValue holds the day's total recharge, tiers are marked for mail delivery
        // instead of a recharge button, and timesLimit is left unset.
        NewRechargeConsumeActivityConfig config = ManagerTemplate<NewActivityManager>.instance.getNewRechargeConsumeActivityCfgByType((int)ActType.CumulativeRechargeType);
        if (config == null)
            return null;
        FundTemplate template = this.getFunTemplateInList(1, config.type);
        if (template == null)
        {
            template = new FundTemplate();
            this.templateList.Add(template);
        }
        template.id = config.id;
        template.desc = config.desc;
        template.buyDesc = config.actDesc;
        template.directReturnDesc = config.actDesc;
        template.type = 1;
        template.subType = config.type;
        template.name = config.name;

        template.status = (int)NetProtocol.E_RechargeStates.STATES_OF_RECHARGE_TYPE_NO_BUY;
        template.isDailyReset = true;
        //设置时间
        template.startTime = getTime(config.openCondition);
        template.endTime = getTime(config.closeCondition);
        template.myValue = cumulativeDayRechargeResp.total_recharge;

        int redPointCount = 0;
        List<FundTemplateReward> rewardList = new List<FundTemplateReward>();
        foreach (var value in cumulativeDayRechargeResp.activity_info )
        {
            RechargeConsumeActivityRewardData rewardData = ManagerTemplate<NewActivityManager>.instance.GetRechargeConsumeActivityRewardConfig(value.id);

            FundTemplateReward templateReward = new FundTemplateReward();
            templateReward.fundId = config.id;
            templateReward.id = value.id;
            templateReward.desc = rewardData.desc;

            templateReward.fundType = template.type;
            templateReward.fundSubType = template.subType;
            templateReward.way = FundTemplateReward.FundTemplateRewardWay.MAIL_REWARD;
            templateReward.status = (int)value.p_state;
            if (templateReward.status == (int)NetProtocol.FundPacket.ReceiveState.CAN_RECEIVE)
                redPointCount++;

            templateReward.goal = value.max;
            templateReward.process = value.progress;

            List<FundRewardCondition> rewardConds = new List<FundRewardCondition>();
            foreach (RechargeConsumeActivityCondition cond in rewardData.conditions)
            {
                FundRewardCondition rewardCond = new FundRewardCondition();
                rewardCond.type = cond.conditionType;
                rewardCond.id = cond.conditionType;
                rewardCond.currencyValue = value.progress;
                rewardCond.value = cond.value;
                rewardConds.Add(rewardCond);
            }
            templateReward.rewardConditionList = rewardConds;

            List<FundTemplateRewardGoods> rewards = new List<FundTemplateRewardGoods>();
            {
                foreach (RechargeConsumeActivityRewardGoods gift in rewardData.rewardGoods.Find(e => e.career == PlayerManager.me.career).goods)
                {
                    FundTemplateRewardGoods templateRewardGoods = new FundTemplateRewardGoods();
                    templateRewardGoods.id = gift.goodsId;
                    templateRewardGoods.num = gift.number;
                    templateRewardGoods.bind = gift.bind;
                    rewards.Add(templateRewardGoods);
                }
            }

            templateReward.rewardGoodsList = rewards;
            rewardList.Add(templateReward);
        }

        template.rewardList = rewardList;

        // Sets CUMULATIVE_DAY_RECHARGE with a flag, the same key that
        // CumulativeDailyRechargeRedPoint sets with a count.
        ManagerTemplate<RedPointManager>.instance.updateRedPoint("CUMULATIVE_DAY_RECHARGE", redPointCount > 0);

        return template;
    }

    /// <summary>
    /// rewards lists reward ids already received, and buyStatus becomes the template status: 1 for
    /// funds in the server response, 0 for the config fallback. A received reward is marked GOT_IT;
    /// the rest are evaluated against their conditions only when the fund is bought.
    /// </summary>
    public FundTemplate convertToTemplate(CfgGrowFund fund, short[] rewards, int buyStatus)
    {
        FundTemplate template = getFunTemplateInList(0,fund.type);
        if (template == null)
        {
            template = new FundTemplate();
            this.templateList.Add(template);
        }
        template.id = fund.id;
        template.desc = fund.desc;
        template.buyDesc = fund.buyDesc;
        template.buyType = fund.buyType;
        template.buyCost = fund.cost;
        template.directReturnDesc = fund.directionDesc;
        template.directReturnType = fund.directionValueType;
        template.directReturnValue = fund.directionValue;
        template.totalReturnDesc = fund.totalDesc;
        template.totalReturnType = fund.totalValueType;
        template.totalReturnValue = fund.totalValue;
        template.type = 0;
        template.subType = fund.type;
        template.lvLimit = fund.level;
        template.name = fund.name;
        template.status = buyStatus;

        List<FundTemplateReward> list = new List<FundTemplateReward>();
        int redPointCount = 0;
        foreach (CfgGrowFundReward reward in this.getCfgGrowFundRewardByFundId(fund.id))
        {
            FundTemplateReward templateReward = new FundTemplateReward();
            templateReward.fundId = fund.id;
            templateReward.id = reward.id;
            templateReward.desc = reward.desc;

            templateReward.fundType = template.type;
            templateReward.fundSubType = template.subType;
            templateReward.way = FundTemplateReward.FundTemplateRewardWay.BTN_GET;
            if (rewards != null)
            {
                // Linear search of the received ids. A match marks the reward collected, which
                // also skips the condition check below.
                foreach (short v in rewards)
                {
                    if (v == reward.id)
                    {
                        templateReward.status = (int)NetProtocol.FundPacket.ReceiveState.GOT_IT;
                        break;
                    }
                }
            }

            List<FundRewardCondition> rewardConds = new List<FundRewardCondition>();
            foreach (GrowFundCond cond in reward.conds)
            {
                FundRewardCondition rewardCond = new FundRewardCondition();
                rewardCond.type = cond.type;
                rewardCond.id = cond.type;
                // The current value is the player's live level or power for those condition types,
                // and 0 for any other type.
                rewardCond.currencyValue = this.setCondition(cond.type);
                rewardCond.value = cond.num;
                rewardConds.Add(rewardCond);
            }
            templateReward.rewardConditionList = rewardConds;

            // Example: the fund is bought and a reward needs level 50 and power 8000, with the
            // player at level 52 and 6000 power. The level condition passes but the power one
            // fails, so the status is 0. A reward with no conditions becomes claimable as soon as
            // the fund is bought.
            if (templateReward.status == (int)NetProtocol.FundPacket.ReceiveState.NOT_RECEIVE && buyStatus == 1)
            {
                if (rewardConds.Count == 0)
                {
                    templateReward.status = (int)NetProtocol.FundPacket.ReceiveState.CAN_RECEIVE;
                }
                else
                {
                    templateReward.status = this.checkFundRewardStatus(rewardConds);
                }
            }

            if (templateReward.status == (int)NetProtocol.FundPacket.ReceiveState.CAN_RECEIVE)
                redPointCount++;

            List<FundTemplateRewardGoods> rewards1 = new List<FundTemplateRewardGoods>();
            foreach (TypeNumIsbind gift in reward.reward)
            {
                FundTemplateRewardGoods templateRewardGoods = new FundTemplateRewardGoods();
                templateRewardGoods.id = gift.type;
                templateRewardGoods.num = gift.num;
                templateRewardGoods.bind = gift.isBind;
                rewards1.Add(templateRewardGoods);
            }
            templateReward.rewardGoodsList = rewards1;

            list.Add(templateReward);
        }
        template.rewardList = list;

        // This red point reflects only the fund just converted: the power fund sets POWER_FUND,
        // and every other fund type sets LV_FUND.
        if (fund.type == (int)FundProtocol.CurrencyType.Power)
        {
            ManagerTemplate<RedPointManager>.instance.updateRedPoint("POWER_FUND", redPointCount > 0);
        }
        else
        {
            ManagerTemplate<RedPointManager>.instance.updateRedPoint("LV_FUND", redPointCount > 0);
        }

        return template;
    }

    /// <summary>
    /// Maps a currency type to the player's current level or power; any other type yields 0.
    /// </summary>
    private int setCondition(int Type)
    {
        int data = 0;
        switch ((FundProtocol.CurrencyType)Type)
        {
            case FundProtocol.CurrencyType.Level:
                data = PlayerManager.me.lv;
                break;
            case FundProtocol.CurrencyType.Power:
                data = PlayerManager.me.power;
                break;
        }
        return data;
    }

    /// <summary>
    /// Returns 1 only when every condition's current value reaches its required value, and 0 at the
    /// first one that falls short. An empty list returns 0, which is why callers treat that case as
    /// claimable themselves.
    /// </summary>
    private int checkFundRewardStatus(List<FundRewardCondition> rewardConds)
    {
        int result = 0;
        foreach (FundRewardCondition rewardCond in rewardConds)
        {
            if (rewardCond.currencyValue >= rewardCond.value)
                result = 1;
            else
            {
                result = 0;
                break;
            }
        }
        return result;
    }

    private int checkFundRewardStatus(FundRewardCondition rewardCond)
    {
        int result = 0;
        switch (rewardCond.type)
        {
            case 0:
                switch (rewardCond.id)
                {
                    case (int)NetProtocol.AwardType.AWARD_TYPE_LEVEL:
                        result = PlayerManager.me.lv < rewardCond.value ? 0 : 1;
                        break;
                    case (int)NetProtocol.AwardType.AWARD_TYPE_POWER:
                        result = PlayerManager.me.power < rewardCond.value ? 0 : 1;
                        break;
                }
                break;
            case 1:
                break;
        }
        return result;
    }

    /// <summary>
    /// Rechecks every type 0 template after a property change, but only those with status 1.
    /// Conditions of the given type take the new value, then every reward not yet collected is
    /// re-evaluated against all its conditions, so a reward can become claimable or stop being
    /// claimable. Unbought templates report a count of 0.
    /// </summary>
    private void UpdateRewardStatus(int value, int type)
    {
        foreach (FundTemplate template in this.templateList)
        {
            if (template.type == 0)
            {
                int redPointCount = 0;
                if (template.status == 1)
                {
                    foreach (FundTemplateReward reward in template.rewardList)
                    {
                        foreach (FundRewardCondition rewardCond in reward.rewardConditionList)
                        {
                            if (rewardCond.type == type)
                            {
                                rewardCond.currencyValue = value;
                            }
                        }

                        if (reward.status != (int)NetProtocol.FundPacket.ReceiveState.GOT_IT)
                            reward.status = reward.rewardConditionList.Count == 0 ? (int)NetProtocol.FundPacket.ReceiveState.CAN_RECEIVE : this.checkFundRewardStatus(reward.rewardConditionList);
                        
                        if (reward.status == (int)NetProtocol.FundPacket.ReceiveState.CAN_RECEIVE)
                            redPointCount++;
                    }
                }

                // Each grow-fund template overwrites one red point chosen by its subtype, so with
                // several templates the last one of each kind decides the value.
                if (template.subType == (int)NetProtocol.AwardType.AWARD_TYPE_POWER)
                {
                    ManagerTemplate<RedPointManager>.instance.updateRedPoint("POWER_FUND", redPointCount);
                }
                else
                {
                    ManagerTemplate<RedPointManager>.instance.updateRedPoint("LV_FUND", redPointCount);
                }
            }
        }
    }

    //服务器的时间单位都是秒 配置里有星期一二三 0点12点18点之类的时间格式 客户端重新处理下
    private int getTime(OpenCloseCondition condition)
    {
        // Builds a TimeManager style from the condition's type, day and second fields, then
        // converts it to the single value stored as start or end time.
        return ManagerTemplate<TimeManager>.instance.getDataTime(
            new TimeManager.DataTimeStyle(ManagerTemplate<TimeManager>.instance.getDataTimeType(condition.type), condition.day, condition.second)
            );
    }

    /// <summary>
    /// Hidden while the first recharge panel can still be opened. Otherwise shown until every
    /// cumulative tier is collected, which includes the time before any cumulative response, since
    /// the finish flag starts false.
    /// </summary>
    public bool DailyRechargeFunctionShow()
    {
        bool _dailyRechargeOpen = false;
        //首冲界面可打开时不显示每日充值
        if (ManagerTemplate<GiftManager>.instance.CanOpenFirstRechargePanel())
            _dailyRechargeOpen = false;
        else
            _dailyRechargeOpen = !ManagerTemplate<FundManager>.instance.CumulativeDailyRechargeFinish; 

        return _dailyRechargeOpen;
    }

    /// <summary>
    /// 领取阶梯奖励(每日充值)
    /// </summary>
    /// <param name="rewardId"></param>
    public void GetDailyCumulativeReward(int rewardId)
    {
        NetProtocol.GetDailyCumulativeRechargeRewardReq p = new NetProtocol.GetDailyCumulativeRechargeRewardReq();
        p.reward_id = rewardId;
        ProtocolManager.instance.SendMessage((int)NetProtocol.SC.CUMULATIVE_RECHARGE_RESP, p);
    }

}
