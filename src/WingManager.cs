/*
 * Holds the player's wing state together with the wing, wing-attribute and wing-fashion config
 * tables, and derives two red-point flags from them. OnInit loads the tables, indexes attribute
 * rows by id, star and level, and subscribes to hero-info, backpack and gold events plus two wing
 * protocols; OnDispose removes the same event and protocol listeners. A hero-info event sends the
 * wing request. Its reply replaces WingInfo, refreshes the cached fashion configs, dispatches
 * WING_DATA_UPDATE and recomputes both red points. Cost helpers pick the first affordable cost
 * option for activating or levelling a fashion, and reflection-based formatters turn a
 * WingFightNum into display rows and side-by-side comparisons.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Config;
using PrireLin.Managers;
using NetProtocol;
using System.Reflection;
using PureMVC.Interfaces;

public class WingManager : ManagerTemplate<WingManager> {

    public const int NEW_RECHARGE_ACTIVITY_WING_ID = 100000;
    /// <summary>
    /// These ids are used both to send the wing request and to register the reply handlers.
    /// OnDispose removes the listeners under the same ids.
    /// </summary>
    private const int WING_GET_PROTOCOL_ID = 27000;
    private const int WING_FASHION_UPLV_PROTOCOL_ID = 27005;
    private WingcfgTbl _wingtpl;                                                // 表格数据

    private WingAttrsDataTbl _wingAttrsDatatpl;

    public WingFashionDataTbl _wingFashionDatatpl;

    public WingGetResp WingInfo;

    /// <summary>
    /// Holds one level-1 entry per fashion for the player's career or the unlimited career. An
    /// entry is swapped for the config of the owned level when later wing-info or level-up replies
    /// arrive.
    /// </summary>
    private List<WingFashionCfg> cachedWingFashionCfgs;

    public List<WingFashionCfg> CachedWingFashionCfgs
    {
        get
        {
            // Built lazily on first read, so it captures the career of PlayerManager.me at that
            // moment. Nothing in this class resets it afterwards.
            if (cachedWingFashionCfgs == null)
            {
                cachedWingFashionCfgs = _wingFashionDatatpl.data.FindAll(e => (e.career == PlayerManager.me.career || e.career == ConfigGroup.CAREER_UNLIMITED) && e.level == 1);
            }

            return cachedWingFashionCfgs;
        }
    }

    /// <summary>
    /// Index from id to star to level to attribute row. A later row with the same three keys
    /// overwrites the earlier one.
    /// </summary>
    private Dictionary<int, Dictionary<int, Dictionary<int, WingAttrsCfg>>> _wingAttrsCfgs = new Dictionary<int, Dictionary<int, Dictionary<int, WingAttrsCfg>>>(); // 翼属性表格数据

    protected override void OnInit()
    { 
        
        _wingtpl = ConfigDataManage.getInstance().WingcfgTbl;

        // With WingInfo still null at this point, this call only clears the level-up red point.
        _UpdateWingLevelUpRedPoint();

        _wingAttrsDatatpl = ConfigDataManage.getInstance().WingAttrsDataTbl;
        // Each branch creates whatever levels of the index are missing before storing the row. For
        // example, rows (5,1,1), then (5,1,2), then (5,2,1) take the first, third and second
        // branch in turn.
        _wingAttrsDatatpl.data.ForEach((item) => {
            if (!_wingAttrsCfgs.ContainsKey(item.id))
            {
                _wingAttrsCfgs[item.id] = new Dictionary<int, Dictionary<int, WingAttrsCfg>>();
                _wingAttrsCfgs[item.id][item.star] = new Dictionary<int, WingAttrsCfg>();
                _wingAttrsCfgs[item.id][item.star][item.lv] = item;
            }
            else if (!_wingAttrsCfgs[item.id].ContainsKey(item.star))
            {
                _wingAttrsCfgs[item.id][item.star] = new Dictionary<int, WingAttrsCfg>();
                _wingAttrsCfgs[item.id][item.star][item.lv] = item;
            }
            else
            {
                _wingAttrsCfgs[item.id][item.star][item.lv] = item;
            }
        });
        _wingFashionDatatpl = ConfigDataManage.getInstance().WingFashionDataTbl;
        // Must follow the fashion-table assignment, because once WingInfo exists the fashion red
        // point reads that table through CachedWingFashionCfgs.
        _UpdateWingFasionRedPoint();

        _InitRedPoint();

        EventManager.instance.AddEventListener(EventManager.instance, "GET_HERO_INFO", ReqWingInfo);
        EventManager.instance.AddEventListener(EventManager.instance, EventNames.BACKPACK_UPDATE, _OnBackpackUpdated);
        EventManager.instance.AddEventListener(this, EventNames.UPDATE_PLAYER_INFO, _OnPlayerInfoUpdated);

        // Asks the player manager to raise UPDATE_PLAYER_INFO on this manager when gold changes.
        // The listener above then re-evaluates the fashion red point.
        var needNotification = new GameEventNeedNotify(this, EventNames.UPDATE_PLAYER_INFO);
        needNotification.addIntProp(PlayerProperty.IntPropertyUpdateType.gold);
        ManagerTemplate<PlayerManager>.instance.addGameEventNotify(needNotification);

        //翻翅膀相关
        ProtocolManager.instance.AddProtocolListent(WING_GET_PROTOCOL_ID, _OnGetWingInfo);
        ProtocolManager.instance.AddProtocolListent(WING_FASHION_UPLV_PROTOCOL_ID, OnFashionUpLvResp);

    }

    #region 监听领取完成的回包和使用完物品的回包
    private void _OnPlayerInfoUpdated(params object[] args)
    {
        _UpdateWingFasionRedPoint();
    }
    /// <summary>
    /// A backpack change can affect both the item costs of levelling up and the costs of fashions,
    /// so both red points are recomputed.
    /// </summary>
    private void _OnBackpackUpdated(params object[] args)
    {
        _UpdateRedPoint();
    }

    private void _InitRedPoint()
    {
        _UpdateRedPoint();
    }
    
    private void _UpdateRedPoint()
    {
        _UpdateWingLevelUpRedPoint();
        _UpdateWingFasionRedPoint();
    }

    private void _UpdateWingLevelUpRedPoint()
    {
        if (WingInfo == null)
        {
            ManagerTemplate<RedPointManager>.instance.updateRedPoint("OS_WING_LEVEL_UP", false);
            return;
        }

        // Stars 0 and 1 both read the first pointsPerStar entry, and star 3 reads
        // pointsPerStar[2].
        var wingCfg = ManagerTemplate<WingManager>.instance.GetWingcfg(WingInfo.cfg_id);
        int index = 0;
        if(WingInfo.star != 0)
        {
            index = WingInfo.star - 1;
        }
        var pointlv = wingCfg.pointsPerStar[index];
        if (wingCfg != null)
        {
            // The point-level threshold applies only while the star count is below
            // pointsPerStar.Count. If no point is below pointlv.point, the red point is cleared
            // and nothing further is checked.
            if(WingInfo.star < wingCfg.pointsPerStar.Count)
            { 
                int lvCount = 0;
                foreach (var point in WingInfo.point)
                {
                    //点亮下一星的点只有达到X级才能升级
                    if (point.lv < pointlv.point)
                    {
                        lvCount++;
                    }
                    
                }
                if (lvCount <= 0)
                {
                    ManagerTemplate<RedPointManager>.instance.updateRedPoint("OS_WING_LEVEL_UP", false);
                    return;
                }
            }
            
        }

        // When the player is below the wing's required level, none of the branches below run and
        // the red point keeps the state it last had.
        if (wingCfg.reqPlayerLv <= PlayerManager.me.lv)
        {
            // The red point is off at the end of the chain, meaning there is no next id and every
            // star of this id is gained.
            if (wingCfg != null && wingCfg.nextId == 0 && WingInfo.star >= wingCfg.starsPerId)
            {
                ManagerTemplate<RedPointManager>.instance.updateRedPoint("OS_WING_LEVEL_UP", false);
            }
            else
            {
                bool enough = true;

                // Star upgrade within the same id. Currency entries are skipped. enough ends true
                // if any non-currency cost is fully held, or if upCond has no non-currency entry
                // at all.
                if (wingCfg.starsPerId > WingInfo.star)
                {
                    for (int i = 0; i < wingCfg.upCond.Count; i++)
                    {
                        if (!ManagerTemplate<ItemManager>.instance.goodsIsCurrency(wingCfg.upCond[i].goodsId))
                        {
                            var quantity = ManagerTemplate<ItemManager>.instance.SpecifyItemCount(wingCfg.upCond[i].goodsId);
                            enough = quantity >= wingCfg.upCond[i].num;
                            if (enough) break;
                        }
                    }
                }
                else
                {
                    // Advancing to the next id needs the advance level and every non-currency
                    // upgrade item in full. Currencies are not checked here.
                    if (PlayerManager.me.lv < wingCfg.upgradeAdvanceLv)
                    {
                        enough = false;
                    }
                    else
                    {
                        for (int i = 0; i < wingCfg.upgradeCond.Count; i++)
                        {
                            if (!ManagerTemplate<ItemManager>.instance.goodsIsCurrency(wingCfg.upgradeCond[i].goodsId) && ManagerTemplate<ItemManager>.instance.SpecifyItemCount(wingCfg.upgradeCond[i].goodsId) < wingCfg.upgradeCond[i].num)
                            {
                                enough = false;
                            }
                        }
                    }

                }
                ManagerTemplate<RedPointManager>.instance.updateRedPoint("OS_WING_LEVEL_UP", enough);
            }
        }
    }

    /// <summary>
    /// 检查时装是否可以激活
    /// </summary>
    public bool checkCanActivie(WingFashionCfg cfg)
    {
        if(cfg == null )
        {
            return false;
        }

        List<TimeCost> timeCosts = cfg.timeCost;
        if (timeCosts == null || timeCosts.Count == 0)
        {
            return false;
        }

        // Returns true as soon as any single cost entry in any time option is affordable, so the
        // entries act as alternatives rather than one combined bill. A null cfg, or a null or
        // empty timeCost, yields false.
        bool enough = false;
        for (int j = 0, len = timeCosts.Count; j < len; j++)
        {
            TimeCost cost = timeCosts[j];
            List<GoodsList> cs = cost.cost;
            for (int i = 0; i < cs.Count; i++)
            {
                enough = ManagerTemplate<ItemManager>.instance.CheckGoodsOrCurrencyEnough(cs[i].goodsId, cs[i].num);
                if (enough) break;
            }
            if (enough) break;
        }

        return enough;
    }
    /// <summary>
    /// 获取时装升级消耗
    /// </summary>
    /// <param name="fashionId"></param>
    /// <param name="fashionLv"></param>
    public void GetLevelUpCost(int fashionId, int fashionLv, out int goodsId, out int needNum, out bool isEnough)
    {
        // The defaults are returned unchanged when this level's config is missing or when no level
        // lv + 1 exists. At max level this reports goodsId 0 and isEnough false.
        goodsId = 0;
        needNum = 0;
        isEnough = false;

        var cfg = GetWingFashionCfg(fashionId, fashionLv);
        if (cfg != null)
        {
            var nextCfg = GetWingFashionCfg(fashionId, fashionLv + 1);
            if(nextCfg == null)
            {
                return;
            }                    
            // Reports the first affordable entry, or the first entry for display when none is
            // affordable. Example: with A short and B held, the result is B and true; with both
            // short, the result is A and false.
            for (int i = 0; i < cfg.lvCost.Count; i++)
            {
                //显示第一项物品
                if(i == 0)
                {
                    goodsId = cfg.lvCost[i].goodsId;
                    needNum = cfg.lvCost[i].num;
                }

                bool result = ManagerTemplate<ItemManager>.instance.CheckGoodsOrCurrencyEnough(cfg.lvCost[i].goodsId, cfg.lvCost[i].num);
                if (result)
                {
                    goodsId = cfg.lvCost[i].goodsId;
                    needNum = cfg.lvCost[i].num;
                    isEnough = true;
                    break;
                }
            }

        }
    }

    /// <summary>
    /// Applies the same selection as GetLevelUpCost across every cost of every time option in
    /// order. The first affordable entry wins; otherwise the first entry of the first option is
    /// reported with isEnough false. A null cfg leaves all outputs at their defaults.
    /// </summary>
    public void GetActiveCost(WingFashionCfg cfg, out int goodsId, out int needNum, out bool isEnough)
    {
        goodsId = 0;
        needNum = 0;
        isEnough = false;

        if (cfg != null)
        {
            for (int j = 0; j < cfg.timeCost.Count; j++)
            {
                for (int i = 0; i < cfg.timeCost[j].cost.Count; i++)
                {
                    //显示第一项物品
                    if (j == 0 && i == 0)
                    {
                        goodsId = cfg.timeCost[j].cost[i].goodsId;
                        needNum = cfg.timeCost[j].cost[i].num;
                    }

                    bool result = ManagerTemplate<ItemManager>.instance.CheckGoodsOrCurrencyEnough(cfg.timeCost[j].cost[i].goodsId, cfg.timeCost[j].cost[i].num);
                    if (result)
                    {
                        goodsId = cfg.timeCost[j].cost[i].goodsId;
                        needNum = cfg.timeCost[j].cost[i].num;
                        isEnough = true;
                        break;
                    }
                }

                // The inner break leaves only the cost loop, so this check is needed to stop
                // scanning the remaining time options.
                if (isEnough) break;
            }

        }
    }

    /// <summary>
    /// 翻翅膀红点显示逻辑
    /// </summary>
    public void _UpdateWingFasionRedPoint(bool onClick = false)
    {
        if (WingInfo == null)
        {
            ManagerTemplate<RedPointManager>.instance.updateRedPoint("OS_WING_FASION", false);
            return;
        }

        int gold = PlayerManager.me.gold;
        int count = 0;
        int fashionTotalCanChange = 0;
        int goodsId = 0;
        int needNum = 0;
        bool isEnough = false;

        bool showPrice = true;

        // An owned fashion is costed for levelling at its current level, and an unowned one is
        // costed for activation. count is the number of fashions that are affordable.
        var fashionCfgList = CachedWingFashionCfgs;

        for (int i = 0; i < fashionCfgList.Count; i++)
        {
            if (WingInfo != null)
            {
                var fashion = Array.Find(WingInfo.fashions, e => e.id == fashionCfgList[i].id);
                if (fashion != null)
                {
                    GetLevelUpCost(fashion.id, fashion.lv, out goodsId, out needNum, out isEnough);
                }
                else
                {
                    GetActiveCost(fashionCfgList[i], out goodsId, out needNum, out isEnough);
                }

                if (isEnough)
                {
                    count++;
                    if (!ManagerTemplate<ItemManager>.instance.goodsIsCurrency(goodsId)) //是物品
                    {
                        showPrice = false;                       
                    }
                }
            }
        }

        //遍历时装数量和能升级的数量相等然后点击进去过
        if (count == fashionTotalCanChange && onClick)
        {
            RedPointManager.instance.DisableOnceState("OS_WING_FASION");
            ManagerTemplate<RedPointManager>.instance.updateRedPoint("OS_WING_FASION", false);
            return;
        }

        //保留红点在不进去的时候
        ManagerTemplate<RedPointManager>.instance.updateRedPoint("OS_WING_FASION", count > 0);
    }

    /// <summary>
    /// Returns false when either the wing info or its fashion array is absent.
    /// </summary>
    private bool _HasWing(int fashionId)
    {
        bool hasWing = false;
        if (WingInfo != null && WingInfo.fashions != null)
        {
            hasWing = Array.Exists(WingInfo.fashions, it => it.id == fashionId);
        }
        return hasWing;
    }
    #endregion

    /// <summary>
    /// Removes the listeners added in OnInit, using the same targets, names and handlers so that
    /// each one matches its registration.
    /// </summary>
    protected override void OnDispose() {

        EventManager.instance.RemoveEventListener(EventManager.instance, "GET_HERO_INFO", ReqWingInfo);
        EventManager.instance.RemoveEventListener(EventManager.instance, EventNames.BACKPACK_UPDATE, _OnBackpackUpdated);
        EventManager.instance.RemoveEventListener(this, EventNames.UPDATE_PLAYER_INFO, _OnPlayerInfoUpdated);

        ProtocolManager.instance.RemoveProtocolListent(WING_GET_PROTOCOL_ID, _OnGetWingInfo);
        ProtocolManager.instance.RemoveProtocolListent(WING_FASHION_UPLV_PROTOCOL_ID, OnFashionUpLvResp);
    }

    /// <summary>
    /// Sent when GET_HERO_INFO fires. The reply comes back on the same protocol id and is handled
    /// by _OnGetWingInfo.
    /// </summary>
    private void ReqWingInfo(params object[] args)
    {
        WingGetReq req = new WingGetReq();
        req.id = PlayerManager.me.id;
        ProtocolManager.instance.SendMessage(WING_GET_PROTOCOL_ID, req);
    }

    private void _OnGetWingInfo(params object[] args)
    {
        // args[0] is a result code, where 0 is handled as success, and args[1] is the response.
        // Any other code leaves all state untouched.
        if ((int)args[0] == 0)
        {
            WingGetResp wingInfo = args[1] as WingGetResp;
            // On the first reply the cache keeps its level-1 configs. On later replies each owned
            // fashion's cache entry is replaced with the config for its reported level. Reading
            // CachedWingFashionCfgs in the loop condition makes sure the backing list exists
            // before the field is indexed.
            if (WingInfo == null)
            {
                WingInfo = wingInfo;
            }
            else
            {
                WingInfo = wingInfo;
                for (int i = 0; i < wingInfo.fashions.Length; i++)
                {
                    for (int j = 0; j < CachedWingFashionCfgs.Count; j++)
                    {
                        if (cachedWingFashionCfgs[j].id == wingInfo.fashions[i].id)
                        {
                            cachedWingFashionCfgs[j] = GetWingFashionCfg(wingInfo.fashions[i].id, wingInfo.fashions[i].lv);
                            break;
                        }
                    }
                }
            }

            // WING_DATA_UPDATE is dispatched before the red points are recomputed.
            EventManager.instance.DispatchEvent(ManagerTemplate<WingManager>.instance, EventNames.WING_DATA_UPDATE);
            CalConditionFullfill();
            _UpdateRedPoint();
        }
    }

    private void OnFashionUpLvResp(params object[] args)
    {
        // Reads no result code and needs WingInfo to be set. It patches the matching owned
        // fashion's level and its cached config in place, then refreshes only the fashion red
        // point and notifies listeners.
        WingFashionUplvResp fashionUplvResp = args[1] as WingFashionUplvResp;
        for (int i = 0; i < WingInfo.fashions.Length; i++)
        {
            if(WingInfo.fashions[i].id == fashionUplvResp.id)
            {
                WingInfo.fashions[i].lv = fashionUplvResp.lv;

                for (int j = 0; j < CachedWingFashionCfgs.Count; j++)
                {
                    if (cachedWingFashionCfgs[j].id == fashionUplvResp.id)
                    {
                        cachedWingFashionCfgs[j] = GetWingFashionCfg(fashionUplvResp.id, fashionUplvResp.lv);                        
                        break;
                    }
                }

                break;
            }
        }
        _UpdateWingFasionRedPoint();
        EventManager.instance.DispatchEvent(ManagerTemplate<WingManager>.instance, EventNames.WING_DATA_UPDATE);

    }

    public List<WingFashionCfg> GetAllWingData()
    {
        // Unlike CachedWingFashionCfgs, this includes every level row but excludes rows for the
        // unlimited career.
        return _wingFashionDatatpl.data.FindAll(e => e.career == PlayerManager.me.career);
    }

    public List<WingAttribute> FormatWingProperty(WingFightNum property)
    {
        // Every public field yields one row. A null property yields an empty list.
        List<WingAttribute> props = new List<WingAttribute>();
        if (property == null)
        {
            return props;
        }
        Type wingTypes = property.GetType();

        FieldInfo[] fInfos = wingTypes.GetFields();
        foreach (FieldInfo item in fInfos)
        {
            WingAttribute wp = new WingAttribute();
            string proname = item.Name;

            string maxproName = proname;
            // Matches min anywhere in the name. The row is keyed by the name with min replaced by
            // p, and it is paired with the field whose name has min replaced by max.
            if (proname.IndexOf("min") != -1)
            {
                wp.key = OTManager.instance.GetOT(proname.Replace("min", "p"));
                maxproName = maxproName.Replace("min", "max");

                FieldInfo maxinfo = wingTypes.GetField(maxproName);

                String value1 = item.GetValue(property).ToString();

                String value2 = maxinfo.GetValue(property).ToString();

                wp.value = OTManager.instance.GetOT("property_format1", value1, value2);

                // A range is compared by its midpoint and also keeps both ends. For example, 10
                // and 20 give a comparevalue of 0.5 × (10 + 20) = 15. int.Parse requires both
                // values to be integers.
                wp.comparevalue = 0.5f * (int.Parse(value1) + int.Parse(value2));
                wp.isCompareTwoValue = true;
                wp.compare1 = float.Parse(item.GetValue(property).ToString());
                wp.compare2 = float.Parse(maxinfo.GetValue(property).ToString());
            }
            else if (proname.IndexOf("max") != -1 || proname.IndexOf("total") != -1)
            {
                // A max field is covered by its min partner, so max and total fields still add a
                // row keyed nothing with no value.
                wp.key = "nothing";
            }
            else
            {
                // Any other field is keyed by p_ plus its name, and its value is parsed as a float
                // for comparison.
                wp.key = OTManager.instance.GetOT(proname.Insert(0, "p_"));
                string value = item.GetValue(property).ToString();
                wp.value = value;
                wp.comparevalue = float.Parse(value);

            }
            props.Add(wp);
        }
        return props;
    }

    /// <summary>
    /// Pairs rows by key and compares target minus self: a positive difference uses the UP text, a
    /// negative one the DOWN text, and an equal one prefixes self's value with a green colour tag.
    /// Self rows with no target row are dropped. All placeholder rows share the key nothing, so
    /// each of them matches the first placeholder in the target.
    /// </summary>
    public List<WingAttribute> FormatComparePorperty(WingFightNum self, WingFightNum target)
    {
        List<WingAttribute> selfAttris = FormatWingProperty(self);
        List<WingAttribute> targetAttris = FormatWingProperty(target);

        List<WingAttribute> compareAttris = new List<WingAttribute>();

        foreach (WingAttribute wp in selfAttris)
        {
            WingAttribute wpc = new WingAttribute();
            wpc.key = wp.key;

            int index = targetAttris.FindIndex(e => e.key == wp.key);

            if (index != -1)
            {
                float compareValue = targetAttris[index].comparevalue - wp.comparevalue;
                if (!wp.isCompareTwoValue) //单个数值的比较
                {
                    if (compareValue > 0)
                    {
                        wpc.value = OTManager.instance.GetOT("WING_PROPERTY_COMPARE_UP", wp.value, compareValue.ToString());
                    }
                    else if (compareValue < 0)
                    {
                        wpc.value = OTManager.instance.GetOT("WING_PROPERTY_COMPARE_DOWN", wp.value, compareValue.ToString());
                    }
                    else
                    {
                        wpc.value = "[00ff00]" + wp.value;
                    }
                }
                else   //范围窜的比较
                {
                    // The text shows the differences of the min ends and of the max ends, but the
                    // direction comes from the midpoints. For example, self 10–20 against target
                    // 14–20 gives midpoints 15 and 17, so UP with the text 4-0.
                    float x = targetAttris[index].compare1 - wp.compare1;
                            
                    string compareStr = x.ToString() + "-" + (targetAttris[index].compare2 - wp.compare2).ToString();

                    if (compareValue > 0)
                    {
                        wpc.value = OTManager.instance.GetOT("WING_PROPERTY_COMPARE_UP", wp.value, compareStr);
                    }
                    else if (compareValue < 0)
                    {
                        wpc.value = OTManager.instance.GetOT("WING_PROPERTY_COMPARE_DOWN", wp.value, compareStr);
                    }
                    else
                    {
                        wpc.value =  "[00ff00]" + wp.value ;
                    }
                }
                compareAttris.Add(wpc);
            }
        }
        return compareAttris;
    }

    #region DATA
    /// <summary>
    /// Returns the cfg_id of the hero's wing outlook entry, or 0 when the hero has no wing outlook.
    /// </summary>
    public long CurWingID
    {
        get
        {
            if (PlayerManager.heroVO.OutLookDict.ContainsKey((byte)OutLookType.WING))
            {
                return PlayerManager.heroVO.OutLookDict[(byte)OutLookType.WING].cfg_id;
            }
            return 0;
        }
    }
    #endregion
    #region TPLDATA
    /// <summary>
    /// Linear search that returns null when no row has this id.
    /// </summary>
    public Wingcfg GetWingcfg(long id)
    {
        return _wingtpl.data.Find(e => e.id == id);
    }

    /// <summary>
    /// Returns null when the level does not exist. GetLevelUpCost relies on this to detect max
    /// level by asking for lv + 1.
    /// </summary>
    public WingFashionCfg GetWingFashionCfg(int id, int lv)
    {
        var cfgs = _wingFashionDatatpl.data;
        for (int i = 0; i < cfgs.Count; i++)
        {
            if (cfgs[i].id == id && cfgs[i].level == lv)
            {
                return cfgs[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the first row with this id in table order, whatever its level.
    /// </summary>
    public WingFashionCfg GetWingFashionCfg(long id)
    {
        return _wingFashionDatatpl.data.Find(e => e.id == id);
    }

    /// <summary>
    /// Checking each level of the index first avoids a KeyNotFoundException, and any missing id,
    /// star or level returns null. cfgId is narrowed to int to match the index keys.
    /// </summary>
    public WingAttrsCfg GetWingAttrsCfg(long cfgId, int star, int lv)
    {
        if (!_wingAttrsCfgs.ContainsKey((int)cfgId))
        {
            return null;
        }
        else if (!_wingAttrsCfgs[(int)cfgId].ContainsKey(star))
        {
            return null;
        }
        else if (!_wingAttrsCfgs[(int)cfgId][star].ContainsKey(lv))
        {
            return null;
        }
        else
        {
            return _wingAttrsCfgs[(int)cfgId][star][lv];
        }
    }

    /// <summary>
    /// Builds a new list on each call. Returns null rather than an empty list when the id or star
    /// is missing.
    /// </summary>
    public List<WingAttrsCfg> GetWingAttrsCfgs(int id, int star)
    {
        if (!_wingAttrsCfgs.ContainsKey(id))
        {
            return null;
        }
        else if (!_wingAttrsCfgs[id].ContainsKey(star))
        {
            return null;
        }
        else
        {
            return _wingAttrsCfgs[id][star].Values.ToList();
        }
    }

    public WingAttrsCfg GetWingAttrsCfg(long cfgId, int star)
    {
        if (!_wingAttrsCfgs.ContainsKey((int)cfgId))
        {
            return null;
        }
        else if (!_wingAttrsCfgs[(int)cfgId].ContainsKey(star))
        {
            return null;
        }
        else
        {
            // Takes the first level entry in enumeration order. A star's dictionary always holds
            // at least one row, because OnInit creates it only together with a row.
            return _wingAttrsCfgs[(int)cfgId][star].ToArray()[0].Value;
        }
    }
    #endregion
    /// <summary>
    /// Returns true unless wing info exists and its current wing config has no next id. With no
    /// wing info it returns true.
    /// </summary>
    public bool CalConditionFullfill()
    {
        bool result = true;

        var _wingsData = WingInfo;
        if (_wingsData != null)
        {
            var cfg = ManagerTemplate<WingManager>.instance.GetWingcfg(_wingsData.cfg_id);
            if (cfg.nextId == 0)
            {
                result = false;
            }
        }
        return result;
    }

}

/// <summary>
/// One display row built by FormatWingProperty or FormatComparePorperty. comparevalue is the single
/// value or the range midpoint, and compare1 and compare2 are the range ends when isCompareTwoValue
/// is set.
/// </summary>
public class WingAttribute
{
    public string key;
    public string value;
    public float comparevalue;//比较字段

    //个体单独比较用
    public bool isCompareTwoValue;
    public float compare1;
    public float compare2;
}
