/*
 * Keeps the client-side state for several activities: seven-day server-opening events, seven-day
 * login gifts, online and Wi-Fi rewards, and a special boss event. It turns that state into red
 * points and schedule text for the UI. OnInit loads the config tables and registers handlers for
 * game events and server responses, and OnDispose removes that same set. The GET_HERO_INFO event
 * sends the requests; each response handler reads a result code from args[0] and a payload from
 * args[1], stores the payload, then updates red points, refreshes the daily activity panel or
 * raises an event. The query methods read those stored payloads, so most of them need their
 * response to have arrived first.
 */
using System;
using System.Collections.Generic;
using Config;
using PrireLin.Managers;
using NetProtocol;
using UnityEngine;

public class ActivityManager : ManagerTemplate<ActivityManager>
{
    public const string GET_ACTIVITY_WIFI_REWARD_SUC = ActivityNotes.GET_ACTIVITY_WIFI_REWARD_SUC;
    /// <summary>Status of an opening-server activity (ActiveOpenServerInfo.status); it is also the index of its status toggle.</summary>
    public enum ActivityReactStatus { ACTIVITY_TIME_NOTAVALIABLE = 0, ACTIVITY_TIME_AVALIABLE = 1, ACTIVITY_TIME_DISACTIVE = 2, ACTIVITY_TIME_ENDED = 3, ACTIVITY_TIME_NOTBEGIN = 4 }

    /// <summary>
    /// Activity config table, set in OnInit. It feeds the name and id lookups and the maximum
    /// reward count.
    /// </summary>
    private Config.ActivitycfgTbl _acttpl;
    /// <summary>
    /// Cache for MaxRewardNum. Zero means it has not been computed yet or no activity has rewards.
    /// </summary>
    private int maxRewardNum;


    //活动
    public ActivityWelfareConfigTbl _awctpl = null;//福利大厅
    public ActivityUpdatedLabelConfigTbl _aulctpl = null;//福利大厅的更新说明
    public WifiRewardGetResp getWifiRewardResult;//wifi奖励的返回信息

    public ActivityPostLabelConfigTbl _actposttpl = null;//登陆公告
    public PostContentIdConfigTbl _postcontenttpl = null;


    // 第七天开服活动
    List<ActiveOpenServerInfo> mActivityServerDataList = new List<ActiveOpenServerInfo>();
    /// <summary>
    /// Server config of the seven-day activities, filled one type at a time by the seven config
    /// requests in ReqSevenActivityServerData.
    /// </summary>
    List<ActiveOpenServerCfg> mActivityServerCfgList = new List<ActiveOpenServerCfg>();


    public DataLoginSevenTbl LoginSevenTbl;

    public ActivityManager()
    {
       

    }
    public int MaxRewardNum
    {
        get
        {
            // A zero cache is recomputed on every read. This covers a read made before OnInit has
            // set the activity table.
            if (maxRewardNum == 0)
            {
                CalMaxRewardNum();
            }
            return maxRewardNum;
        }
    }

    #region 击杀特殊boss活动

    public KillSpecialBossActivityCfgTbl nKillSepcialBossActivity;
    public KillSpecialBossRewardCfgTbl nKillSepcialBoossReward;
    public KillSepcialBossActivityCfg getKillBossActivityCfg(int id)
    {
        // List.Find returns the first row with this id, or null when no row matches.
        return nKillSepcialBossActivity.data.Find(e => e.id == id);
    }

    //返回有活动中检索出的奖励
    public List<KillSepcialBossRewardCfg> getKillBossRewardActivityCfg(int id)
    {
        List<KillSepcialBossRewardCfg> list = new List<KillSepcialBossRewardCfg>();
        for (int i = 0; i < nKillSepcialBoossReward.data.Count; i++)
        {
            list.Add(nKillSepcialBoossReward.data[i]);
        }
        return list;
    }

    public KillSpecialBossActivityInfoResp nKillSpecialBossInfoResp;

    #endregion

    #region 在线有礼、WIFI有礼
    OnlineRewardInfoResp onlineActivityData;
    public WifiRewardInfoResp WifiActivityData;

    /// <summary>
    /// True when at least one non-null reward entry has status 1 (claimable). Null data, a null
    /// reward array or null entries count as not claimable, so this is safe to call before the
    /// first response.
    /// </summary>
    public bool CanGetOnlineReward
    {
        get
        {
            if (ActivityManager.instance.OnlineActivityData == null)
            {
                return false;
            }
            if (ActivityManager.instance.OnlineActivityData.reward == null)
            {
                return false;
            }
            for (int i = 0; i < ActivityManager.instance.OnlineActivityData.reward.Length; ++i)
            {
                if (ActivityManager.instance.OnlineActivityData.reward[i] != null)
                {

                    if (ActivityManager.instance.OnlineActivityData.reward[i].status == 1)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }

    /// <summary>
    /// Unlike CanGetOnlineReward, this needs OnlineActivityData and its reward array to be set, and
    /// every entry to be non-null. It is true only when the entry with this id has status 1.
    /// </summary>
    public bool CanGetOnlineRewardByID(int id)
    {
        for (int i = 0; i < ActivityManager.instance.OnlineActivityData.reward.Length; ++i)
        {
            if (ActivityManager.instance.OnlineActivityData.reward[i].status == 1 &&
                ActivityManager.instance.OnlineActivityData.reward[i].id == id
                )
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Sets status 2 (claimed) on every local entry with this id. After that, IsGotOnlineRewardByID
    /// reports true for the id and CanGetOnlineReward stops counting it, without waiting for a new
    /// server response.
    /// </summary>
    public bool SetGetOnlineRewardByID(int id)
    {
        for (int i = 0; i < ActivityManager.instance.OnlineActivityData.reward.Length; ++i)
        {
            if (ActivityManager.instance.OnlineActivityData.reward[i].id == id)
            {
                ActivityManager.instance.OnlineActivityData.reward[i].status = 2;
            }
        }
        return false;
    }

    /// <summary>
    /// True when an entry with this id has status 2, the value SetGetOnlineRewardByID writes. Like
    /// CanGetOnlineRewardByID, it needs the reward data to be set.
    /// </summary>
    public bool IsGotOnlineRewardByID(int id)
    {
        for (int i = 0; i < ActivityManager.instance.OnlineActivityData.reward.Length; ++i)
        {
            if (ActivityManager.instance.OnlineActivityData.reward[i].status == 2 &&
                ActivityManager.instance.OnlineActivityData.reward[i].id == id
                )
            {
                return true;
            }
        }
        return false;
    }

    public OnlineRewardInfoResp OnlineActivityData
    {
        get { return onlineActivityData; }
    }

    public TimeSpan OnlineRewardCount
    {
        get
        {
            var fulltime = TimeManager.GetTime(ManagerTemplate<TimeManager>.instance.CurServerTimeSec().ToString());
            var curtime = TimeManager.GetTime(ManagerTemplate<TimeManager>.instance.CurServerTimeSec().ToString());
            var iscount = fulltime - curtime;
            return iscount;
        }
    }
    #endregion

    #region 7天开服活动
    public LoginSevenResp LoginSevenResp;

    /// <summary>
    /// The table fields must be set before CalMaxRewardNum runs, because it reads _acttpl. The
    /// listeners registered below match the ones OnDispose removes, so a new one must be added to
    /// both places.
    /// </summary>
    protected override void OnInit()
    {
        nKillSepcialBossActivity = ConfigDataManage.getInstance().KillSpecialBossActivityCfgTbl;
        nKillSepcialBoossReward = ConfigDataManage.getInstance().KillSpecialBossRewardCfgTbl;



        _acttpl = ConfigDataManage.getInstance().ActivitycfgTbl;
        _awctpl = ConfigDataManage.getInstance().ActivityWelfareConfigTbl;
        _aulctpl = ConfigDataManage.getInstance().ActivityUpdatedLabelConfigTbl;

        _actposttpl = ConfigDataManage.getInstance().ActivityPostLabelConfigTbl;
        CalMaxRewardNum();

        _postcontenttpl = ConfigDataManage.getInstance().PostContentIdConfigTbl;

        LoginSevenTbl = ConfigDataManage.getInstance().DataLoginSevenTbl;

        // GET_HERO_INFO starts every activity request, and FIRST_ENTER_MAP recomputes the Wi-Fi
        // and online red points from the data already stored.
        EventManager.instance.AddEventListener(EventManager.instance, "GET_HERO_INFO", GetActivityData);//请求活动数据
        EventManager.instance.AddEventListener(EventManager.instance, "FIRST_ENTER_MAP", OnSenceEntered);

        ProtocolManager.instance.AddProtocolListent((int)MIMessageId.ActiveOpenServerCfgGetResp, _OnActiveOpenServerCfgGetResp);
        //活动数据
        ProtocolManager.instance.AddProtocolListent((int)MIMessageId.ActiveOpenServerDataGetResp, _OnActiveOpenServerDataGetResp);//请求服务器活动数据
        ProtocolManager.instance.AddProtocolListent((int)MIMessageId.ActiveOpenServerDataUpdateResp, _OnActiveOpenServerDataUpdateResp);


        ////////////////////////////////////////////////////////////////////////////
        ProtocolManager.instance.AddProtocolListent((int)MIMessageId.WifiRewardGetResp, _OnGetWifiRewardSucResp);//wifi领取奖励成功

        ProtocolManager.instance.AddProtocolListent((int)MIMessageId.OnlineRewardInfoResp, _OnOnlineRewardInfoResp);//在线奖励信息
        ProtocolManager.instance.AddProtocolListent((int)MIMessageId.WifiRewardInfoResp, _OnWifiRewardInfoResp); //wifi信息

        ///////////////////////////////////////////////////////////////////////////

        //击杀特定boss活动信息
        ProtocolManager.instance.AddProtocolListent((int)MIMessageId.KillSepcialBossActivityInfoResp, OnBossActivityInfoResp);

        //王城
        ProtocolManager.instance.AddProtocolListent((int)MIMessageId.BossMapStateResp, OnBossHomeStateChange);

        //领取登录有礼
        ProtocolManager.instance.AddProtocolListent((int)MIMessageId.LoginSevenResp, OnGetLoginSevenResp); 
    }

    //请求活动数据
    void GetActivityData(params object[] args)  //args -- 属于事件数据
    {
        // Triggered by GET_HERO_INFO. The seven-day requests are always tried, while function 45
        // gates the online reward request and function 46 gates the Wi-Fi request.
        ReqSevenActivityServerData();//活动数据请求
        if (PlayerManager.instance.CheckOwnFunction(45))
        {
            ProtocolManager.instance.SendMessage((int)MIMessageId.OnlineRewardInfoReq, null);//在线奖励信息
        }
        if (PlayerManager.instance.CheckOwnFunction(46))
        {
            ProtocolManager.instance.SendMessage((int)MIMessageId.WifiRewardInfoReq, null);//wifi信息
        }
    }

    //请求七天开服活动的配置和数据
    public void ReqSevenActivityServerData()
    {
        // Only when the player owns function 38. It sends one config request for each type 1 to 7,
        // then one data request. Config responses arrive one per type and are merged by
        // _OnActiveOpenServerCfgGetResp.
        if (PlayerManager.instance.CheckOwnFunction(38))
        {
            for (int day = 1; day <= 7; day++)
            {
                ActiveOpenServerCfgGetReq req = new ActiveOpenServerCfgGetReq();
                req.type = day;
                ProtocolManager.instance.SendMessage((int)MIMessageId.ActiveOpenServerCfgGetReq, req);
            }
            ProtocolManager.instance.SendMessage((int)MIMessageId.ActiveOpenServerDataGetReq, null);
        }
    }

    void OnGetLoginSevenResp(params object[] args)
    {
        // A non-zero result code leaves the previous LoginSevenResp in place and raises no event.
        if ((int)args[0] != 0)
        {
            return;
        }
        LoginSevenResp = args[1] as LoginSevenResp;
        EventManager.instance.DispatchEvent(ActivityManager.instance, "SEVEN_LOGIN_RESP_UPDATE");
    }

    

    /// <summary>
    /// Returns the is_receive flag of the first info entry with this id, where 1 means received. If
    /// no entry has the id, the result is false. LoginSevenResp must already have been set by a
    /// successful response.
    /// </summary>
    public bool GetLoginSevenReceiveState(int id)
    {
        bool isreceve = false;
        for (int i = 0; i < LoginSevenResp.info.Length; i++)
        {
            if (LoginSevenResp.info[i].id == id)
            {
                isreceve = LoginSevenResp.info[i].is_receive == 1;
                break;
            }
        }
        return isreceve;
    }

    /// <summary>
    /// A gift that is already received is never claimable. Otherwise the limit condition picks what
    /// is compared with limit.value: player level, the LoginSevenResp day id, or inner level. Any
    /// other condition gives false. Example: condition Level with value 30 and player level 32
    /// gives true.
    /// </summary>
    public bool SevenLoginCanGetReward(CfgLoginSeven cfg)
    {
        var isRecevice = GetLoginSevenReceiveState(cfg.id);
        if (isRecevice)
        {
            return false;
        }

        switch (cfg.limit.condition)
        {
            case (int)OpenServerCondition.Level:
                return PlayerManager.me.lv >= cfg.limit.value;
            case (int)OpenServerCondition.DayWelfare:
                return LoginSevenResp.id >= cfg.limit.value;
            case (int)OpenServerCondition.InnerLevel:
                return PlayerManager.me.inner_lv >= cfg.limit.value;
            default:
                return false;
        }
    }

    /// <summary>
    /// 王城状态变化时刷新红点
    /// </summary>
    /// <param name="args">Arguments.</param>
    void OnBossHomeStateChange(params object[] args)
    {
        // State 0 sets the boss-home red point to 0. Every other state leaves the red point to
        // BossHomeLogic.
        var dat = args[1] as BossMapStateResp;
        //王城状态为可进入则红点
        if (dat.state == 0)
        {
            RedPointManager.instance.updateRedPoint("FB_BOSS_HOME", 0);
        }
        else if (dat.state == 1)
        {
            BossHomeLogic.UpdateBossHomeRedPoint();
        }
        else
        {
            BossHomeLogic.UpdateBossHomeRedPoint();
        }
    }

    /// <summary>
    /// Removes each listener added in OnInit so a disposed manager no longer receives events or
    /// protocol callbacks.
    /// </summary>
    protected override void OnDispose()
    {
        //王城
        ProtocolManager.instance.RemoveProtocolListent((int)MIMessageId.BossMapStateResp, OnBossHomeStateChange);

        //////////////////////////////////////////////////////////////////////////
        EventManager.instance.RemoveEventListener(EventManager.instance, "GET_HERO_INFO", GetActivityData);

        ProtocolManager.instance.RemoveProtocolListent((int)MIMessageId.ActiveOpenServerCfgGetResp, _OnActiveOpenServerCfgGetResp);
        //活动数据
        ProtocolManager.instance.RemoveProtocolListent((int)MIMessageId.ActiveOpenServerDataGetResp, _OnActiveOpenServerDataGetResp);//请求服务器活动数据
        ProtocolManager.instance.RemoveProtocolListent((int)MIMessageId.ActiveOpenServerDataUpdateResp, _OnActiveOpenServerDataUpdateResp);//应该是单个数据更新的。
        ////////////////////////////////////////////////////////////////////////////
        ProtocolManager.instance.RemoveProtocolListent((int)MIMessageId.WifiRewardGetResp, _OnGetWifiRewardSucResp);

        ///////////////////////////////////////////////////////


        ProtocolManager.instance.RemoveProtocolListent((int)MIMessageId.OnlineRewardInfoResp, _OnOnlineRewardInfoResp);
        ProtocolManager.instance.RemoveProtocolListent((int)MIMessageId.WifiRewardInfoResp, _OnWifiRewardInfoResp);

        //击杀特定boss活动信息
        ProtocolManager.instance.RemoveProtocolListent((int)MIMessageId.KillSepcialBossActivityInfoResp, OnBossActivityInfoResp);
        EventManager.instance.RemoveEventListener(EventManager.instance, "FIRST_ENTER_MAP", OnSenceEntered);

        ProtocolManager.instance.RemoveProtocolListent((int)MIMessageId.LoginSevenResp, OnGetLoginSevenResp); 
    }

    //获取Boss活动数据
    void OnBossActivityInfoResp(params object[] args)
    {

        // This handler does not read a result code. It stores the payload directly and derives the
        // red point from it.
        nKillSpecialBossInfoResp = args[1] as KillSpecialBossActivityInfoResp;

        //活动boss红点刷新
        var value = TimeManager.instance.CurServerTimeSec();
        int num = 0;
        // The red point shows only when is_die is non-zero and the server time is inside the
        // half-open window [start_time, end_time). Example: start 1000 and end 2000 give 1 at 1000
        // and 1999, and 0 at 2000.
        if (nKillSpecialBossInfoResp.is_die != 0 && value >= nKillSpecialBossInfoResp.start_time && value < nKillSpecialBossInfoResp.end_time)
        {
            num = 1;
        }
        ManagerTemplate<RedPointManager>.instance.updateFuncUnitNode(Systems.Kill_Boss_Activity, num, true);
    }

    void _OnOnlineRewardInfoResp(params object[] args)
    {
        if ((int)args[0] == 0)
        {
            // The arrival time is stored first, so getCurLocalOnlineTime counts the seconds
            // elapsed since this response on top of the server's times value.
            lastOnlineUpdateTime = Time.realtimeSinceStartup;
            OnlineRewardInfoResp dat = args[1] as OnlineRewardInfoResp;
            onlineActivityData = dat;
            EventManager.instance.DispatchEvent(ActivityManager.instance, "ACTIVITY_ONLINE_REWARD_UPDATE");
            CheckOnlineGetRewardStatus();
            Panel panel = ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/DailyActivity/DailyActivityPanel");
            if (panel != null)
            {
                panel.UpdatePart<OnlineAwardsView>();
            }

            UpdateShineFor_ZXJL();
        }
    }

    /// <summary>
    /// Value of Time.realtimeSinceStartup when the last successful online reward response arrived.
    /// </summary>
    float lastOnlineUpdateTime;

    //更新在线奖励红点
    public void UpdateShineFor_ZXJL()
    {
        // The break caps num at 1, so DD_ONLINE_REWARD is 1 when any reward has status 1 and 0
        // otherwise. With no data, the boolean overload turns the point off.
        if (onlineActivityData != null)
        {
            int num = 0;
            for (int i = 0; i < onlineActivityData.reward.Length; ++i)
            {
                if (onlineActivityData.reward[i].status == 1)
                {
                    ++num;
                    break;
                }
            }
            ManagerTemplate<RedPointManager>.instance.updateRedPoint("DD_ONLINE_REWARD", num);
        }
        else
        {
            ManagerTemplate<RedPointManager>.instance.updateRedPoint("DD_ONLINE_REWARD", false);
        }
    }


    /// <summary>
    /// The last claimable state computed by CheckOnlineGetRewardStatus.
    /// </summary>
    public bool LastCanGetOnlineRewardStatus = false;

    public void CheckOnlineGetRewardStatus()
    {
        // Does nothing until online data exists, so the ONLINE_REWARD red point and the cached
        // flag keep their previous values.
        if (OnlineActivityData != null)
        {
            LastCanGetOnlineRewardStatus = CanGetOnlineReward;
            if (CanGetOnlineReward)
            {
                ManagerTemplate<RedPointManager>.instance.updateRedPoint("ONLINE_REWARD", 1);
            }
            else
            {
                ManagerTemplate<RedPointManager>.instance.updateRedPoint("ONLINE_REWARD", 0);
            }
        }
    }

    public void CheckWiFiGetRewardStatus()
    {
        // The Wi-Fi red point is on whenever the response lists at least one reward entry. The
        // entries' contents are not checked.
        if (WifiActivityData != null && WifiActivityData.reward != null && WifiActivityData.reward.Length > 0)
        {
            ManagerTemplate<RedPointManager>.instance.updateRedPoint("WIFI_REWARD",1);
        }
        else
        {
            ManagerTemplate<RedPointManager>.instance.updateRedPoint("WIFI_REWARD", 0);
        }
    }

    void _OnWifiRewardInfoResp(params object[] args)
    {
        if ((int)args[0] == 0)
        {
            WifiRewardInfoResp dat = args[1] as WifiRewardInfoResp;
            WifiActivityData = dat;
            CheckWiFiGetRewardStatus();

            // The panel is looked up by prefab path. The Wi-Fi view is refreshed only when that
            // panel is open.
            DailyActivityView panel = (DailyActivityView)ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/DailyActivity/DailyActivityPanel");

            if (panel)
            {
                panel.UpdatePart<WifiAwardsView>();
            }
            UpdateShineFor_WiFi();
        }
    }

    public void UpdateShineFor_WiFi()
    {
    }

    void _OnGetWifiRewardSucResp(params object[] args)
    {
        if ((int)args[0] == 0)
        {

            // Stores the claim result for the Wi-Fi view to read, then refreshes that view if the
            // daily activity panel is open.
            getWifiRewardResult = args[1] as WifiRewardGetResp;
            DailyActivityView panel = (DailyActivityView)ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/DailyActivity/DailyActivityPanel");

            if (panel)
            {
                panel.UpdatePart<WifiAwardsView>();
            }
        }
    }

    void _OnActiveOpenServerDataGetResp(params object[] args)
    {
        if ((int)args[0] == 0)
        {
            ActiveOpenServerDataGetResp dat = args[1] as ActiveOpenServerDataGetResp;
            // Copies the payload array into a new list, so later updates by type change this list
            // and not the response object.
            mActivityServerDataList = new List<ActiveOpenServerInfo>(dat.data);
            EventManager.instance.DispatchEvent(ActivityManager.instance, "ACTIVITY_SEVEN_DAYS_SERVER_INFO_UPDATE");

        }

    }

    void _OnActiveOpenServerDataUpdateResp(params object[] args)
    {
        if ((int)args[0] == 0)
        {
            ActiveOpenServerDataUpdateResp dat = args[1] as ActiveOpenServerDataUpdateResp;
            ActiveOpenServerInfo updatedata = dat.data;

            // Upsert by type: a matching entry is removed and the new one is appended, so an
            // updated entry moves to the end of the list. GetCurActivityServerInfo depends on that
            // order.
            int index = mActivityServerDataList.FindIndex((ActiveOpenServerInfo e) => e.type == updatedata.type);
            if (index != -1)
            {
                mActivityServerDataList.RemoveAt(index);
                mActivityServerDataList.Add(updatedata);
            }
            else
            {
                mActivityServerDataList.Add(updatedata);
            }

        }
    }

    void _OnActiveOpenServerCfgGetResp(params object[] args)
    {
        if ((int)args[0] == 0)
        {

            ActiveOpenServerCfgGetResp dat = args[1] as ActiveOpenServerCfgGetResp;
            ActiveOpenServerCfg servercfg = dat.data;

            // Same upsert as the data update: one config per type, with a replaced config moved to
            // the end.
            int index = mActivityServerCfgList.FindIndex((ActiveOpenServerCfg e) => e.type == servercfg.type);
            if (index != -1)
            {
                mActivityServerCfgList.RemoveAt(index);
                mActivityServerCfgList.Add(servercfg);
            }
            else
            {
                mActivityServerCfgList.Add(servercfg);
            }
        }
    }


    #endregion


    public Activitycfg GetActivityDataByName(string activityname)
    {
        // First config row whose name matches, or null when none matches.
        return _acttpl.data.Find(e => e.name == activityname);
    }

    public Activitycfg GetActivityDataByDay(int day)
    {
        // Looks up by config id, which here stands for the day number. The result is null when no
        // row matches.
        return _acttpl.data.Find(e => e.id == day);
    }

    private enum ACTIVITYRANK
    {
        None = 0,
        RANK_POWER = 1,
        RANK_POWER_WARRIOR = 2,
        RANK_POWER_MAGE = 3,
        RANK_POWER_TAOIST = 4,
        RANK_GUILD = 5,
        RANK_CHONGLOU = 6,
        RANK_CLASH = 7,
        /// <summary>
        /// The members after RANK_CLASH take implicit values: RANK_LV is 8, RANK_SKILL_EXP 9,
        /// RANK_MOUNT_LV 10, RANK_WING_LV 11, RANK_KILL_PLAYER 12 and RANK_KILL_BOSS 13.
        /// </summary>
        RANK_LV,
        RANK_SKILL_EXP,
        RANK_MOUNT_LV,
        RANK_WING_LV,
        RANK_KILL_PLAYER,
        RANK_KILL_BOSS,
    }

    //获取对应开启天数的七天开服活动信息（服务器传来的）
    public ActiveOpenServerInfo GetActivityServerInfoByDay(int day)
    {
        // Returns the server entry whose type equals the day, or null if that day has not been
        // received.
        return ActivityServerInfoList.Find(e => e.type == day);
    }
    public ActiveOpenServerInfo GetCurActivityServerInfo()
    {
        // Defaults to type 1. The last entry in list order with status 2 (ACTIVITY_TIME_DISACTIVE
        // in ActivityReactStatus) overrides it. Example: entries for types 1 to 3 where types 2
        // and 3 have status 2 give type 3.
        int type = 1;

        foreach (var item in ActivityServerInfoList)
        {
            if (item.status == 2)
            {
                type = item.type;
            }
        }

        return GetActivityServerInfoByDay(type);
    }
    public List<ActiveOpenServerInfo> ActivityServerInfoList
    {
        get { return mActivityServerDataList; }
    }

    /// <summary>
    /// 获取全部的开服活动信息
    /// </summary>
    public List<ActiveOpenServerCfg> ActivityServerCfgList
    {
        get { return mActivityServerCfgList; }
    }
    /// <summary>
    /// 计算排行榜类型
    /// </summary>
    /// <returns></returns>
    public int CalRankType(int index)
    {
        // Maps a seven-day activity index to a ranking type value. Example: 1 gives RANK_LV (8), 5
        // gives RANK_CHONGLOU (6), and 7 gives RANK_POWER (1). Any index outside 1 to 7 returns 0
        // (None).
        int type = 0;
        switch (index)
        {
            case 1:
                type = (int)ACTIVITYRANK.RANK_LV;
                break;
            case 2:
                type = (int)ACTIVITYRANK.RANK_SKILL_EXP;
                break;
            case 3:
                type = (int)ACTIVITYRANK.RANK_CLASH;
                break;
            case 4:
                type = (int)ACTIVITYRANK.RANK_MOUNT_LV;
                break;
            case 5:
                type = (int)ACTIVITYRANK.RANK_CHONGLOU;
                break;
            case 6:
                type = (int)ACTIVITYRANK.RANK_WING_LV;
                break;
            case 7:
                type = (int)ACTIVITYRANK.RANK_POWER;
                break;
        }
        return type;
    }

    private int CalMaxRewardNum()
    {
        // Keeps the largest rewards count over all activity rows. Because it only raises the
        // cached value, calling it again cannot lower it.
        if (_acttpl != null)
        {
            foreach (Activitycfg activity in _acttpl.data)
            {
                if (activity.rewards.Count > maxRewardNum)
                {
                    maxRewardNum = activity.rewards.Count;
                }
            }
        }
        return maxRewardNum;
    }



    /// <summary>
    /// 创建对应活动的时间描述
    /// </summary>
    /// <param name="cfg"></param>
    /// <returns></returns>
    private string GetDateForActivity_Day(Config.ActivityWelfareConfig cfg, int allTime, int todayweekdays = 1, bool isWeek = false)
    {
        // allTime is the current time of day in minutes. Config times are HHMM integers converted
        // the same way: 1930 becomes 19*60+30 = 1170.
        string DateStr = string.Empty;
        int todayIndex = 0;
        // Walks the slots backwards. It returns empty text at once when a slot is running (open
        // time not after now, end time after now). Otherwise todayIndex ends as the lowest-index
        // slot that opens after now, or 0 when none does.
        for (int i = cfg.time.Count - 1; i >= 0; i--)
        {
            int openTime = (cfg.time[i].openTime / 100) * 60 + (cfg.time[i].openTime % 100);
            int endTime = (cfg.time[i].endTime / 100) * 60 + (cfg.time[i].endTime % 100);
            if (openTime <= allTime && endTime > allTime)//活动进行中
            {
                DateStr = string.Empty;
                return DateStr;
            }
            if (allTime < openTime)
            {
                todayIndex = i;
            }
        }
        // Minutes until the chosen slot opens. Example: slots 600-660 and 1200-1260 at allTime 720
        // choose slot 1, giving 1200-720 = 480, which is shown as 8 hours. A gap of 45 shows as 45
        // minutes. A gap of zero or less means today's slots are over.
        int time = (cfg.time[todayIndex].openTime / 100) * 60 + (cfg.time[todayIndex].openTime % 100) - allTime;
        if ((time / 60) >= 1)
        {
            DateStr = "[66ff00]" + (time / 60).ToString() + "小时后开始[-]";
        }
        else if (time > 0)
        {
            DateStr = "[66ff00]" + time.ToString() + "分钟后开始[-]";
        }
        else if (time <= 0)
        {

            if (isWeek)
            {
                // Picks the lowest-index listed weekday after today. If there is none, it wraps to
                // the first listed day. The text then names that day and the first slot's open
                // time.
                int i = 0;
                for (int j = cfg.date.Count - 1; j >= 0; j--)
                {
                    if (todayweekdays < cfg.date[j])
                    {
                        i = j;
                    }

                }
                if (cfg.date[i] == ConfigGroup.DAY_MONDAY)
                {
                    DateStr = "[66ff00]周一 ";
                }
                else if (cfg.date[i] == ConfigGroup.DAY_TUESDAY)
                {
                    DateStr = "[66ff00]周二 ";
                }
                else if (cfg.date[i] == ConfigGroup.DAY_WEDNESDAY)
                {
                    DateStr = "[66ff00]周三 ";
                }
                else if (cfg.date[i] == ConfigGroup.DAY_THURSDAY)
                {
                    DateStr = "[66ff00]周四 ";
                }
                else if (cfg.date[i] == ConfigGroup.DAY_FRIDAY)
                {
                    DateStr = "[66ff00]周五 ";
                }
                else if (cfg.date[i] == ConfigGroup.DAY_SATURDAY)
                {
                    DateStr = "[66ff00]周六 ";
                }
                else if (cfg.date[i] == ConfigGroup.DAY_SUNDAY)
                {
                    DateStr = "[66ff00]周七 ";
                }
                int t = cfg.time[0].openTime;
                string hourStr = (t / 100).ToString();
                string minutstr = (t % 100).ToString();
                // A zero minute is padded so that openTime 900 reads 9:00.
                if (minutstr == "0")
                {
                    minutstr = "00";
                }
                DateStr = DateStr + hourStr + ":" + minutstr + "开启[-]";

                return DateStr;
            }
            else
            {
                DateStr = "[66ff00]明日 ";
                int t = cfg.time[0].openTime;
                string hourStr = (t / 100).ToString();
                string minutstr = (t % 100).ToString();
                if (minutstr == "0")
                {
                    minutstr = "00";
                }
                DateStr = DateStr + hourStr + ":" + minutstr + "开启[-]";
            }
        }
        // A slot from 0:00 to 0:00 shows no text, replacing whatever was built above.
        if ((cfg.time[todayIndex].openTime / 100) * 60 + (cfg.time[todayIndex].openTime % 100) == 0)
        {
            int endtime = (cfg.time[todayIndex].endTime / 100) * 60 + (cfg.time[todayIndex].endTime % 100);
            if (endtime == 0)
            {
                DateStr = string.Empty;
            }
        }
        return DateStr;
    }
    /// <summary>
    /// 创建对应活动的时间描述
    /// </summary>
    /// <param name="cfg"></param>
    /// <returns></returns>
    public string GetDateForActivity(ActivityWelfareConfig cfg)
    {
        string DateStr = string.Empty;
        if (cfg != null)
        {
            // Server time is converted to a date for the weekday and to minutes since midnight.
            // Example: 14:05 gives allTime 845.
            var CurTime = TimeManager.GetTime(TimeManager.instance.CurServerTimeSec().ToString());
            int curyear = CurTime.Year;
            int curmonth = CurTime.Month;
            int curday = CurTime.Day;
            int hour = CurTime.TimeOfDay.Hours;
            int minut = CurTime.TimeOfDay.Minutes;
            int allTime = (hour) * 60 + (minut);
            // A non-zero first date means the activity runs on the listed weekdays. Zero means it
            // runs every day, and the daily slot text is returned.
            if (cfg.date[0] != 0)
            {
                int todayweekdays = TimeManager.instance.CaculateWeekday(curyear, curmonth, curday);

                for (int i = 0; i < cfg.date.Count; i++)
                {

                    // When today is a listed weekday, the per-slot text is used with isWeek set,
                    // so it falls back to the next listed day once today's slots are over.
                    if (cfg.date[i] == todayweekdays)
                    {
                        DateStr = GetDateForActivity_Day(cfg, allTime, todayweekdays: todayweekdays, isWeek: true);
                        return DateStr;
                    }
                }
                int todayIndex = 0;
                // Today is not listed, so this finds the nearest later listed weekday, wrapping to
                // the first entry. Example: days [1,3,5] with today 4 choose index 2, which is day
                // 5.
                for (int i = cfg.date.Count - 1; i >= 0; i--)
                {
                    if (todayweekdays < cfg.date[i])
                    {
                        todayIndex = i;
                    }
                }

                if (cfg.date[todayIndex] == ConfigGroup.DAY_MONDAY)
                {
                    DateStr = "[66ff00]周一 ";
                }
                else if (cfg.date[todayIndex] == ConfigGroup.DAY_TUESDAY)
                {
                    DateStr = "[66ff00]周二 ";
                }
                else if (cfg.date[todayIndex] == ConfigGroup.DAY_WEDNESDAY)
                {
                    DateStr = "[66ff00]周三 ";
                }
                else if (cfg.date[todayIndex] == ConfigGroup.DAY_THURSDAY)
                {
                    DateStr = "[66ff00]周四 ";
                }
                else if (cfg.date[todayIndex] == ConfigGroup.DAY_FRIDAY)
                {
                    DateStr = "[66ff00]周五 ";
                }
                else if (cfg.date[todayIndex] == ConfigGroup.DAY_SATURDAY)
                {
                    DateStr = "[66ff00]周六 ";
                }
                else if (cfg.date[todayIndex] == ConfigGroup.DAY_SUNDAY)
                {
                    DateStr = "[66ff00]周七 ";
                }
                int t = cfg.time[0].openTime;
                string hourStr = (t / 100).ToString();
                string minutstr = (t % 100).ToString();
                if (minutstr == "0")
                {
                    minutstr = "00";
                }
                DateStr = DateStr + hourStr + ":" + minutstr + "开启[-]";

                return DateStr;
            }
            else
            {
                DateStr = GetDateForActivity_Day(cfg, allTime);
                return DateStr;
            }
        }
        return DateStr;
    }

    //在线奖励累计时间(秒)   
    public int getCurLocalOnlineTime()
    {
        // Server-reported online seconds plus the real time elapsed since that report. Each float
        // is truncated separately. Example: times 300, stored 100.5 and now 160.2 give 300+160-100
        // = 360. It needs OnlineActivityData to be set.
        return ActivityManager.instance.OnlineActivityData.times + (int)Time.realtimeSinceStartup - (int)lastOnlineUpdateTime;
    }

    public string getNextOnlineRewardTime()
    {
        // Returns the remaining time to the first award in list order whose required time exceeds
        // the current online seconds. When every award time has been reached, it returns an empty
        // string.
        var list = NewActivityManager.instance.OnlineAwardsList;
        for (int i = 0; i < list.Count; ++i)
        {
            var dat = list[i];
            if (dat.time > ActivityManager.instance.getCurLocalOnlineTime())
            {
                return TimeManager.TimeFormat_Full(dat.time - ActivityManager.instance.getCurLocalOnlineTime());
            }
        }
        return string.Empty;
    }

    void OnSenceEntered(params object[] args)
    {
        // On the first map entry, both red points are recomputed from data that may have arrived
        // before the UI was ready.
        CheckWiFiGetRewardStatus();
        CheckOnlineGetRewardStatus();
    }

    public PostContentIdConfig GetDetilContentByID(int id)
    {
        // A linear scan returns the first post content with this contentId. The result is null
        // when the table was not loaded or no row matches.
        if (_postcontenttpl != null)
        {
            for (int lp = 0; lp < _postcontenttpl.data.Count; lp++)
            {
                if (_postcontenttpl.data[lp].contentId == id)
                {
                    return _postcontenttpl.data[lp];
                }
            }
        }
        return null;
    }
}
