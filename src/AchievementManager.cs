/*
 * Keeps the client-side achievement state for the logged-in player. At init it loads the
 * achievement, type and subtype config tables, builds lookup indexes and red-point nodes from
 * them, and listens for three server responses. The full response appends finished records and
 * sets event counts. The two sync responses either add one finished record or record a batch of
 * changed event counts. After each response it raises a UI event and refreshes red points: a full
 * pass over every config when no changed events are held, otherwise a pass over only the configs
 * indexed by those events. Achievements that newly become claimable are queued as tips, which
 * callers drain one at a time through TakeTipsOut.
 */
using System;
using System.Collections.Generic;
using PrireLin.Managers;
using PrireLin.Net.Protocol;
using Config;
using NetProtocol;
using static PlayerProperty;
using UnityEngine;
using Facade = PureMVC.Patterns.Facade;
using Ev = PrireLin.Managers.EventManager;

/// <summary>
/// 成就管理类
/// </summary>
public class AchievementManager : ManagerTemplate<AchievementManager>
{
    /// <summary>
    /// 成就达成状态
    /// </summary>
    public enum AchievementStatus
    {
        /// <summary>
        /// NONE covers no logged-in player, an unknown config or a config for another career.
        /// FINISHED means a finished record with this id exists. CAN_AWARD means the event count
        /// has reached condition2. GOING means it has not.
        /// </summary>
        NONE = 0,
        GOING = 1,
        CAN_AWARD = 2,
        FINISHED = 3,
    }

    /// <summary>
    /// Queue of config ids waiting for a tip screen, taken first-in first-out by TakeTipsOut. The
    /// second list holds ids already shown; _AddShownTips keeps it free of duplicates.
    /// </summary>
    private List<int> _toBeTips = new List<int>();
    private List<int> _hasShownTips = new List<int>();

    /// <summary>
    /// Called only at the start of the full red-point pass, so the simple pass appends to whatever
    /// is still queued.
    /// </summary>
    private void _ResetTips()
    {
        _toBeTips.Clear();
    }

    private void _AddTips(int cfgId)
    {
        _toBeTips.Add(cfgId);
    }


    /// <summary>
    /// 取出一个需要显示提示界面的成就 id, 如果没有需要显示的，返回 -1
    /// </summary>
    /// <returns></returns>
    public int TakeTipsOut()
    {
        // Example: with a queue of [5, 8] this returns 5 and leaves [8]. It moves 5 into the shown
        // list so that later red-point passes will not queue it again. An empty queue returns -1.
        if (_NeedShowTips())
        {
            int cfgId = _toBeTips[0];
            _toBeTips.RemoveAt(0);
            _AddShownTips(cfgId);
            return cfgId;
        }
        else
        {
            return -1;
        }
    }

    private bool _NeedShowTips()
    {
        return _toBeTips.Count > 0;
    }

    /// <summary>
    /// 初始化记录角色登录时哪些成就点击"领取"显示过了提示界面
    /// </summary>
    private void _InitShownTips()
    {
        // Marks every achievement that is claimable at login as already shown. The full refresh
        // that follows the login response then queues no tips for them, and only achievements that
        // become claimable later produce tips. This relies on _InitEventDict having run first so
        // the statuses use the new counts.
        int extra = 0;
        for (int i = 0; i < achievementConfigs.Count; ++i)
        {
            // The status call may return early without writing extra; the value is not used here.
            extra = 0;
            if (GetAchievementStatus(achievementConfigs[i], ref extra) == AchievementStatus.CAN_AWARD)
            {
                _AddShownTips(achievementConfigs[i].id);
            }
        }
    }

    /// <summary>
    /// 判断某个成就点击"领取"时有没有显示过提示界面
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    private bool _HasShownTips(int id)
    {
        return _hasShownTips.Exists((e) => { return e == id; });
    }

    private void _AddShownTips(int cfgId)
    {
        if (_HasShownTips(cfgId))
        {
            return;
        }
        _hasShownTips.Add(cfgId);
    }
    

    /// <summary>
    /// 成就配置
    /// </summary>
    public List<CfgAchievement> achievementConfigs { get; private set; }

    /// <summary>
    /// Maps the pair (conditionKey, condition1) to every config that tracks that event. The simple
    /// red-point pass uses it to find only the configs a changed event can affect.
    /// </summary>
    private Dictionary<KeyValuePair<int, int>, List<CfgAchievement>> _eventAchievementIdsMap;

    /// <summary>
    /// 成就事件与成就的索引表
    /// </summary>
    public Dictionary<KeyValuePair<int, int>, List<CfgAchievement>> eventAchievementIdsMap
    {
        get
        {
            if (_eventAchievementIdsMap == null)
            {
                _eventAchievementIdsMap = new Dictionary<KeyValuePair<int, int>, List<CfgAchievement>>();
            }
            return _eventAchievementIdsMap;
        }
    }

    /// <summary>
    /// 成就类型配置
    /// </summary>
    public List<CfgAchievementTypeInfo> achievementTypeConfigs { get; private set; }

    /// <summary>
    /// 成就子类型配置
    /// </summary>
    public List<CfgAchievementSubtypeInfo> achievementSubtypeConfigs { get; private set; }

    /// <summary>
    /// Subtype 0 is never stored in these lists; a type whose configs all have subtype 0 still gets
    /// a key with an empty list. Red-point code handles subtype 0 separately for each type.
    /// </summary>
    private Dictionary<int, List<int>> _achievementTypeRelations;

    /// <summary>
    /// 2级标签对应的数据，key 是类型，value 是所有子类型的列表
    /// </summary>
    public Dictionary<int, List<int>> achievementTypeRelations
    {
        get
        {
            if (_achievementTypeRelations == null)
            {
                _achievementTypeRelations= new Dictionary<int, List<int>>();
            }
            return _achievementTypeRelations;
        }
        private set { _achievementTypeRelations = value; }
    }

    /// <summary>
    /// Filled by _InitAchievementTypeAndSubtype without being cleared first, unlike the relations
    /// dictionary. OnDispose drops it.
    /// </summary>
    private Dictionary<int, List<CfgAchievement>> _achievementTypeDict;

    /// <summary>
    /// 根据成就类型索引的配置项，红点逻辑使用
    /// </summary>
    public Dictionary<int, List<CfgAchievement>> achievementTypeDict
    {
        get
        {
            if (_achievementTypeDict == null)
            {
                _achievementTypeDict = new Dictionary<int, List<CfgAchievement>>();
            }
            return _achievementTypeDict;
        }
    }

    /// <summary>
    /// After the full response this list is sorted ascending by value.
    /// GetLatestFinishedAchievements reads from its tail. Records added by the finished sync are
    /// appended at the end without re-sorting. The key is compared with the config id.
    /// </summary>
    private List<NetProtocol.AchievementFinished> _achievementFinished;

    /// <summary>
    /// 达成的成就 key 是配置的 id，value 是达成该成就的时间
    /// </summary>
    public List<NetProtocol.AchievementFinished> achievementFinished
    {
        get
        {
            if (_achievementFinished == null)
            {
                _achievementFinished = new List<NetProtocol.AchievementFinished>();
            }
            return _achievementFinished;
        }
        private set { _achievementFinished = value; }
    }

    /// <summary>
    /// Null or empty means the next red-point refresh is a full pass. The full and finished
    /// responses set it to null, and the event-count sync fills it. Reading it through the property
    /// after it was set to null yields a new empty list, which _UpdateRedPoint treats like null.
    /// </summary>
    private List<NetProtocol.AchievementEvent> _changedEvents;

    /// <summary>
    /// 最近某次服务器下发的，已经改变的事件列表
    /// </summary>
    public List<NetProtocol.AchievementEvent> changedEvents
    {
        get
        {
            if (_changedEvents == null)
            {
                _changedEvents = new List<AchievementEvent>();
            }
            return _changedEvents;
        }
        private set { _changedEvents = value; }
    }

    /// <summary>
    /// Counts are overwritten per key by _InitEventDict, never summed. Keys missing from a response
    /// keep their old count.
    /// </summary>
    private Dictionary<KeyValuePair<int, int>, int> _eventDict;

    /// <summary>
    /// 已经发生的事件，key 为一个 int 值对，表示 〈event, sub event〉 的对应关系，value 为对应的事件发生的次数
    /// </summary>
    public Dictionary<KeyValuePair<int, int>, int> eventDict
    {
        get
        {
            if (_eventDict == null)
            {
                _eventDict = new Dictionary<KeyValuePair<int, int>, int>();
            }
            return _eventDict;
        }
    }

    /// <summary>
    /// Overwritten with the server's value on each full or finished response.
    /// </summary>
    private int _achievementPower;

    /// <summary>
    /// 成就战力
    /// </summary>
    public int achievementPower
    {
        get { return _achievementPower; }
        private set { _achievementPower = value; }
    }

    /// <summary>
    /// _InitProterites fills this with exactly nine entries at zero. _UpdateProperties only
    /// replaces entries whose type is already in the list.
    /// </summary>
    private List<KeyValuePair<IntPropertyUpdateType, Int64>> _achievementProterites;

    /// <summary>
    /// 成就属性，key 表示属性，value 是相应的值。这是一个长度为 9 的 list，对应 9 种属性
    /// </summary>
    public List<KeyValuePair<IntPropertyUpdateType, Int64>> achievementProterites
    {
        get { return _achievementProterites; }
        private set { _achievementProterites = value; }
    }

    /// <summary>
    /// 获取子类型的信息
    /// </summary>
    /// <param name="subtype"></param>
    /// <returns></returns>
    public CfgAchievementSubtypeInfo GetAchievementSubtypeInfo(int subtype)
    {
        // List.Find returns null when no subtype matches.
        return achievementSubtypeConfigs.Find((e) =>
        {
            return e.subtype == subtype;
        });
    }

    /// <summary>
    /// 获取某个成就达成状态
    /// </summary>
    /// <param name="id"></param>
    /// <param name="extra">输出参数，这个成就对应的key，value 当前值</param>
    /// <returns></returns>
    public AchievementStatus GetAchievementStatus(int id, ref int extra)
    {
        // An unknown id gives a null config, which yields NONE.
        return GetAchievementStatus(GetAchievementInfo(id), ref extra);
    }
    
    /// <summary>
    /// 获取某个成就达成状态
    /// </summary>
    /// <param name="cfg"></param>
    /// <param name="extra">输出参数，这个成就对应的key，value 当前值</param>
    /// <returns></returns>
    public AchievementStatus GetAchievementStatus(CfgAchievement cfg, ref int extra)
    {
        // The checks run in this order, so an achievement of another career reports NONE even if a
        // finished record exists for it.
        if (PlayerManager.me == null)
        {
            //此时玩家都未登录
            return AchievementStatus.NONE;
        }

        if (cfg == null)
        {
            //没有这个成就的定义
            return AchievementStatus.NONE;
        }
        
        if (cfg.career != PlayerManager.me.career)
        {
            //不是对应职业的成就
            return AchievementStatus.NONE;
        }

        AchievementFinished finished = AchievementManager.instance.GetAchievementFinished(cfg.id);
        if (finished != null)
        {
            return AchievementStatus.FINISHED;
        }
        
        // conditionKey and condition1 form the same pair that _InitEventDict builds from an
        // event's key and subkey; condition2 is the target count. Example: count 3 with condition2
        // 5 gives extra 3 and GOING, while count 5 gives CAN_AWARD. A missing key counts as 0.
        KeyValuePair<int, int> key = new KeyValuePair<int, int>(cfg.conditionKey, cfg.condition1);

        if (AchievementManager.instance.eventDict.ContainsKey(key))
        {
            extra = AchievementManager.instance.eventDict[key];
        }
        else
        {
            extra = 0;
        }

        if (extra >= cfg.condition2)
        {
            return AchievementStatus.CAN_AWARD;
        }
        else
        {
            return AchievementStatus.GOING;
        }
    }
    
    /// <summary>
    /// 获取某个类型的成就标签页配置
    /// </summary>
    /// <param name="typeId"></param>
    /// <returns></returns>
    public CfgAchievementTypeInfo GetAchievementTypeInfo(int typeId)
    {
        return achievementTypeConfigs.Find((e) =>
        {
            return e.type == typeId;
        });
    }

    /// <summary>
    /// 获取某个成就的配置
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public CfgAchievement GetAchievementInfo(int id)
    {
        // Linear search; returns null when no config has this id.
        return achievementConfigs.Find((e) =>
        {
            return e.id == id;
        });
    }

    /// <summary>
    /// 获取一个类型的所有已达成成就，返回一个 <已达成成就, 已达成成就配置> 列表
    /// </summary>
    /// <param name="t"></param>
    /// <returns></returns>
    public List<KeyValuePair<AchievementFinished, CfgAchievement>> GetFinishedAchievementsByType(int t)
    {
        // The results keep the order of achievementFinished.
        List<KeyValuePair<AchievementFinished, CfgAchievement>> result = new List<KeyValuePair<AchievementFinished, CfgAchievement>>();
        
        CfgAchievement cfg = null;
        for (int i = 0; i < achievementFinished.Count; ++i)
        {
            cfg = GetAchievementInfo(achievementFinished[i].key);
            if (cfg.type == t)
            {
                result.Add(new KeyValuePair<AchievementFinished, CfgAchievement>(achievementFinished[i], cfg));
            }
        }

        return result;
    }

    /// <summary>
    /// 获取一个类型的所有已达成成就的数量
    /// </summary>
    /// <param name="t"></param>
    /// <returns></returns>
    public int GetFinishedAchievementsNumByType(int t)
    {
        return GetFinishedAchievementsByType(t).Count;
    }

    /// <summary>
    /// 获取最近达成的 num 个达成成就
    /// </summary>
    /// <param name="num"></param>
    /// <returns></returns>
    public List<AchievementFinished> GetLatestFinishedAchievements(int num)
    {
        // Example: with 10 finished records, num 3 gives GetRange(7, 3), the last three, which
        // have the largest values after the sort. num 20 is clamped to 10 and returns everything.
        num = Mathf.Min(num, achievementFinished.Count);
        if (achievementFinished.Count <= 0)
        {
            return new List<AchievementFinished>();
        }
        return achievementFinished.GetRange(Mathf.Max(0, achievementFinished.Count - num), num);
    }

    /// <summary>
    /// 根据 id 查找达成成就
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public AchievementFinished GetAchievementFinished(int id)
    {
        return achievementFinished.Find((e) => { return e.key == id; });
    }

    /// <summary>
    /// The order matters: configs must load first because every index builder reads
    /// achievementConfigs. _InitRedPoint needs the type relations built just before it.
    /// </summary>
    protected override void OnInit()
    {
        base.OnInit();
        
        //成就初始化
        _InitConfigs();
        _InitEventAchievementIds();
        _InitProtocolListener();
        _InitAchievementTypeAndSubtype();
        _InitProterites();
        _InitRedPoint();
        
    }

    /// <summary>
    /// 初始化成就事件与成就的索引表
    /// </summary>
    private void _InitEventAchievementIds()
    {
        // Clearing first keeps a second init from duplicating entries.
        eventAchievementIdsMap.Clear();

        for (int i = 0; i < achievementConfigs.Count; ++i)
        {
            // Example: configs 11 and 12 both with conditionKey 4 and condition1 0 share the list
            // under (4, 0).
            KeyValuePair<int, int> kvp = new KeyValuePair<int, int>(achievementConfigs[i].conditionKey, achievementConfigs[i].condition1);
            if (eventAchievementIdsMap.ContainsKey(kvp))
            {
                eventAchievementIdsMap[kvp].Add(achievementConfigs[i]);
            }
            else
            {
                eventAchievementIdsMap.Add(kvp, new List<CfgAchievement>(){achievementConfigs[i]});
            }
        }
    }    

    /// <summary>
    /// 注册红点：每个成就类型的根结点，以及该类型下各子类型（含子类型 0）的结点
    /// </summary>
    private void _InitRedPoint()
    {
        // For type 2 with subtypes [3], this registers root "ACHIEVEMENT_2" under
        // "FunctionUnit97", then leaves "ACHIEVEMENT_2_3" and "ACHIEVEMENT_2_0" under that root.
        // The subtype 0 leaf is added separately because the lists never contain 0.
        string redPointRootName = null;
        string redPointLeafName = null;
        foreach (int type in achievementTypeRelations.Keys)
        {
            redPointRootName = AchievementManager.instance.GetRedPointRootName(type);
            RedPointManager.instance.regiestRedPoint(redPointRootName, null, "FunctionUnit" + 97);

            foreach (int subType in achievementTypeRelations[type])
            {
                redPointLeafName = GetRedPointRootName(type, subType);
                RedPointManager.instance.regiestRedPoint(redPointLeafName, null, redPointRootName);
            }

            redPointLeafName = GetRedPointRootName(type, 0);
            RedPointManager.instance.regiestRedPoint(redPointLeafName, null, redPointRootName);
        }
    }

    private void _InitProterites()
    {
        // These nine entries define which properties _UpdateProperties can ever set.
        List<KeyValuePair<IntPropertyUpdateType, Int64>> prop = new List<KeyValuePair<IntPropertyUpdateType, long>>();
        prop.Add(_CreatePropertyKeyValuePair(IntPropertyUpdateType.hp_lim, 0));
        prop.Add(_CreatePropertyKeyValuePair(IntPropertyUpdateType.light_attack, 0));
        prop.Add(_CreatePropertyKeyValuePair(IntPropertyUpdateType.light_resist, 0));
        prop.Add(_CreatePropertyKeyValuePair(IntPropertyUpdateType.ice_attack, 0));
        prop.Add(_CreatePropertyKeyValuePair(IntPropertyUpdateType.ice_resist, 0));
        prop.Add(_CreatePropertyKeyValuePair(IntPropertyUpdateType.fire_attack, 0));
        prop.Add(_CreatePropertyKeyValuePair(IntPropertyUpdateType.fire_resist, 0));
        prop.Add(_CreatePropertyKeyValuePair(IntPropertyUpdateType.thunder_attack, 0));
        prop.Add(_CreatePropertyKeyValuePair(IntPropertyUpdateType.thunder_resist, 0));

        achievementProterites = prop;
    }

    protected override void OnDispose()
    {
        base.OnDispose();
        // Only the cached state is dropped; the lazy getters recreate empty containers on next
        // access. Configs, the event index and the type relations stay.
        _achievementFinished = null;
        _eventDict = null;
        _achievementTypeDict = null;
    }

    /// <summary>
    /// 初始化成就类型及子类型关系
    /// </summary>
    private void _InitAchievementTypeAndSubtype()
    {
        achievementTypeRelations.Clear();

        List<int> subTypes = null;
        for (int i = 0; i < achievementConfigs.Count; ++i)
        {
            // Example: configs (type 1, sub 0), (type 1, sub 2) and (type 1, sub 2) give
            // relations[1] = [2]. The first config creates the key with an empty list, and the
            // duplicate 2 is skipped by IndexOf.
            if (achievementTypeRelations.ContainsKey(achievementConfigs[i].type))
            {
                if (achievementConfigs[i].subType != 0)
                {
                    subTypes = achievementTypeRelations[achievementConfigs[i].type];
                    if (subTypes.IndexOf(achievementConfigs[i].subType) < 0)
                    {
                        subTypes.Add(achievementConfigs[i].subType);
                    }
                }
            }
            else
            {
                if (achievementConfigs[i].subType == 0)
                {
                    achievementTypeRelations.Add(achievementConfigs[i].type, new List<int>());
                }
                else
                {
                    achievementTypeRelations.Add(achievementConfigs[i].type, new List<int>() { achievementConfigs[i].subType });
                }
            }

            if (achievementTypeDict.ContainsKey(achievementConfigs[i].type))
            {
                achievementTypeDict[achievementConfigs[i].type].Add(achievementConfigs[i]);
            }
            else
            {
                achievementTypeDict[achievementConfigs[i].type] = new List<CfgAchievement>(){achievementConfigs[i]};
            }
        }
    }

    private static KeyValuePair<IntPropertyUpdateType, Int64> _CreatePropertyKeyValuePair(IntPropertyUpdateType k, Int64 v)
    {
        return new KeyValuePair<IntPropertyUpdateType, long>(k, v);
    }

    private void _OnGetAchievementResp(int errorCode, GetAchievementResp resp)
    {
        // A non-zero errorCode leaves all state untouched.
        if (errorCode == 0)
        {
            // Sorting by value keeps the newest records at the tail for
            // GetLatestFinishedAchievements.
            achievementFinished.AddRange(resp.finished);    //这是一个累加的过程
            achievementFinished.Sort((a, b) => a.value.CompareTo(b.value));

            _InitEventDict(resp.event_count);

            _UpdatePower(resp.obtain_power);
            _UpdateProperties(resp.obtain_attr);

            // Forces the full red-point pass below, which also resets the tip queue.
            changedEvents = null;

            Ev.instance.DispatchEvent(AchievementManager.instance, "EVENT_ACHIEVEMENT_UPDATE");

            // Runs before _UpdateRedPoint so that achievements already claimable at this point are
            // not queued as tips.
            _InitShownTips();

            _UpdateRedPoint();
        }
    }

    /// <summary>
    /// Counts claimable achievements per (type, subtype) node name, then writes a count to every
    /// known leaf, using 0 for leaves with none so that stale dots clear. Root nodes are not
    /// written here.
    /// </summary>
    private void _UpdateRedPointFull()
    {
        try
        {
            _ResetTips();

            Dictionary<string, int> hasRedPointDict = new Dictionary<string, int>();
            string redPoint = null;
            int extra = 0;

            for (int i = 0; i < achievementConfigs.Count; ++i)
            {
                // Example: two claimable configs in type 1, subtype 2 give "ACHIEVEMENT_1_2" a
                // count of 2.
                if (GetAchievementStatus(achievementConfigs[i], ref extra) == AchievementStatus.CAN_AWARD)
                {
                    redPoint = GetRedPointRootName(achievementConfigs[i].type, achievementConfigs[i].subType);
                    if (hasRedPointDict.ContainsKey(redPoint))
                    {
                        hasRedPointDict[redPoint] += 1;
                    }
                    else
                    {
                        hasRedPointDict.Add(redPoint, 1);
                    }

                    //为了在进入成就界面时自动展示达成的成就的提示界面
                    if (!_HasShownTips(achievementConfigs[i].id))
                    {
                        _AddTips(achievementConfigs[i].id);
                    }
                }
            }

            // The notification is sent only when at least one new tip is queued.
            if (_NeedShowTips())
            {
                Facade.Instance.SendNotification("CHECK_AND_SHOW_ACHIEVEMENT_TIPS");
            }

            foreach (int type in achievementTypeRelations.Keys)
            {
                foreach (int subType in achievementTypeRelations[type])
                {
                    redPoint = GetRedPointRootName(type, subType);

                    if (hasRedPointDict.ContainsKey(redPoint))
                    {
                        RedPointManager.instance.updateRedPoint(redPoint, hasRedPointDict[redPoint]);
                    }
                    else
                    {
                        RedPointManager.instance.updateRedPoint(redPoint, 0);
                    }
                }

                // The lists exclude subtype 0, so its leaf is written here for each type.
                redPoint = GetRedPointRootName(type, 0);
                if (hasRedPointDict.ContainsKey(redPoint))
                {
                    RedPointManager.instance.updateRedPoint(redPoint, hasRedPointDict[redPoint]);
                }
                else
                {
                    RedPointManager.instance.updateRedPoint(redPoint, 0);
                }
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Examines only the configs indexed by the changed events, and writes only the leaves that got
    /// at least one claimable count. Other leaves keep their previous values. The written value
    /// counts only the examined configs, and the tip queue is not reset first.
    /// </summary>
    private void _UpdateRedPointSimple()
    {
        try
        {
            Dictionary<string, int> hasRedPointDict = new Dictionary<string, int>();
            string redPoint = null;
            int extra = 0;

            List<CfgAchievement> cfgs = null;
            KeyValuePair<int, int> evtIds;
            for (int i = 0; i < changedEvents.Count; ++i)
            {
                evtIds = new KeyValuePair<int, int>(changedEvents[i].key, changedEvents[i].subkey);
                if (eventAchievementIdsMap.ContainsKey(evtIds))
                {
                    cfgs = eventAchievementIdsMap[evtIds];

                    for (int j = 0; j < cfgs.Count; ++j)
                    {
                        if (GetAchievementStatus(cfgs[j], ref extra) == AchievementStatus.CAN_AWARD)
                        {
                            redPoint = GetRedPointRootName(cfgs[j].type, cfgs[j].subType);
                            if (hasRedPointDict.ContainsKey(redPoint))
                            {
                                hasRedPointDict[redPoint] += 1;
                            }
                            else
                            {
                                hasRedPointDict.Add(redPoint, 1);
                            }

                            //为了在进入成就界面时自动展示达成的成就的提示界面
                            if (!_HasShownTips(cfgs[j].id))
                            {
                                _AddTips(cfgs[j].id);
                            }
                        }
                    }
                }
            }

            if (_NeedShowTips())
            {
                Facade.Instance.SendNotification("CHECK_AND_SHOW_ACHIEVEMENT_TIPS");
            }


            foreach (int type in achievementTypeRelations.Keys)
            {
                foreach (int subType in achievementTypeRelations[type])
                {
                    redPoint = GetRedPointRootName(type, subType);

                    if (hasRedPointDict.ContainsKey(redPoint))
                    {
                        RedPointManager.instance.updateRedPoint(redPoint, hasRedPointDict[redPoint]);
                    }
                }

                redPoint = GetRedPointRootName(type, 0);
                if (hasRedPointDict.ContainsKey(redPoint))
                {
                    RedPointManager.instance.updateRedPoint(redPoint, hasRedPointDict[redPoint]);
                }
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// The getter never returns null, so the first test only matters for the field itself; an empty
    /// list also takes the full pass.
    /// </summary>
    private void _UpdateRedPoint()
    {
        if (changedEvents == null || changedEvents.Count <= 0)
        {
            _UpdateRedPointFull();
        }
        else
        {
            _UpdateRedPointSimple();
        }
    }

    public string GetRedPointRootName(int type, int subtype)
    {
        // Example: type 2, subtype 3 gives "ACHIEVEMENT_2_3"; the one-argument overload gives the
        // root "ACHIEVEMENT_2".
        return "ACHIEVEMENT_" + type + "_" + subtype;
    }

    public string GetRedPointRootName(int type)
    {
        return "ACHIEVEMENT_" + type;
    }
    

    private void _OnUpdateFinishedAchievements(int errorCode, SynFinishedResp resp)
    {
        if (errorCode == 0)
        {
            // Clearing changedEvents makes the refresh below a full pass, which zeroes the leaf of
            // the achievement just finished.
            changedEvents = null;

            // The record is appended at the tail without re-sorting.
            achievementFinished.Add(resp.finished);
            _UpdatePower(resp.obtain_power);
            _UpdateProperties(resp.obtain_attr);

            // Reads the gains from the finished achievement's config, not from the response. Flat
            // gains are shown as the number and percent gains with a "%" suffix.
            _ShowPropertyUpdatedTips(resp);

            Ev.instance.DispatchEvent(AchievementManager.instance, "EVENT_ACHIEVEMENT_UPDATE");
            _UpdateRedPoint();
        }
    }

    private void _ShowPropertyUpdatedTips(SynFinishedResp resp)
    {
        CfgAchievement cfg = GetAchievementInfo(resp.finished.key);

        for (int i = 0; i < cfg.attrs.add.Count; ++i)
        {
            TipsManager.ShowPropertyObtainTip(OTManager.Get(cfg.attrs.add[i].propertyType),
                cfg.attrs.add[i].propertyValue.ToString());
        }

        for (int i = 0; i < cfg.attrs.percent.Count; ++i)
        {
            TipsManager.ShowPropertyObtainTip(OTManager.Get(cfg.attrs.percent[i].propertyType),
                cfg.attrs.percent[i].propertyValue + "%");
        }
    }

    private void _UpdatePower(int newPower)
    {
        achievementPower = newPower;
    }

    /// <summary>
    /// Entries are matched by the integer value of the property type. Indexes not among the nine
    /// initial types are ignored. Each match is replaced by a new pair because KeyValuePair is
    /// immutable.
    /// </summary>
    private void _UpdateProperties(PlayerChangeInt64[] properties)
    {
        int index = -1;
        for (int i = 0; i < properties.Length; ++i)
        {
            index = achievementProterites.FindIndex((e) => (int)e.Key == properties[i].index);
            if (index >= 0)
            {
                achievementProterites[index] = _CreatePropertyKeyValuePair((IntPropertyUpdateType)properties[i].index, properties[i].data);
            }
        }
    }

    private void _OnUpdateEventCount(int errCode, SynEventCountResp resp)
    {
        if (errCode == 0)
        {
            // Replaces, rather than adds to, the changed-event set. The refresh therefore takes
            // the simple pass unless this response carried no events.
            changedEvents.Clear();
            changedEvents.AddRange(resp.event_count);

            _InitEventDict(resp.event_count);

            _UpdateRedPoint();

            // Dispatched after the red points are updated, unlike the other two handlers.
            Ev.instance.DispatchEvent(AchievementManager.instance, "EVENT_ACHIEVEMENT_EVENT_COUNT_UPDATED");
        }
    }

    private void _InitEventDict(AchievementEvent[] events)
    {
        KeyValuePair<int, int> idAndSubId;
        for (int i = 0; i < events.Length; ++i)
        {
            idAndSubId = new KeyValuePair<int, int>(events[i].key, events[i].subkey);
            if (eventDict.ContainsKey(idAndSubId))
            {
                // Example: an existing (3, 1) = 4 and an incoming event (3, 1, 6) leave 6.
                eventDict[idAndSubId] = events[i].value;
            }
            else
            {
                eventDict.Add(idAndSubId, events[i].value);
            }
        }
    }

    private void _InitConfigs()
    {
        // These keep the config tables' own lists; the indexes built from them are only rebuilt by
        // calling init again.
        achievementConfigs = ConfigDataManage.getInstance().DataAchievementTbl.data;
        achievementTypeConfigs = ConfigDataManage.getInstance().DataAchievementTypeInfoTbl.data;
        achievementSubtypeConfigs = ConfigDataManage.getInstance().DataAchievementSubtypeInfoTbl.data;
    }

    private void _InitProtocolListener()
    {
        ProtocolManager.instance.AddProtocolListent<PtAction<GetAchievementResp>>(CommandCode.GET_ACHIEVEMENT_RESP, _OnGetAchievementResp);
        ProtocolManager.instance.AddProtocolListent<PtAction<SynFinishedResp>>(CommandCode.SYN_FINISHED_RESP, _OnUpdateFinishedAchievements);
        ProtocolManager.instance.AddProtocolListent<PtAction<SynEventCountResp>>(CommandCode.SYN_EVENT_COUNT_RESP, _OnUpdateEventCount);
    }
}
