/*
 * Keeps the client-side reward state for sign-in, liveness, the lucky-draw activities, the wheel,
 * the chicken reward and the power list. Each server response is cached in a field and turned into
 * red-point flags. OnInit loads the config tables and subscribes handlers to protocol responses
 * and two events, and OnDispose removes the same set, so the two lists must stay in step. Every
 * handler reads its payload from args[1], stores it, recomputes derived flags, then notifies
 * RedPointManager, EventManager listeners or an open panel. Query methods such as
 * getLivenessTaskInfo or isHasQian read the cached responses and expect them to have arrived.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Config;
using PrireLin;
using PrireLin.Managers;
using NetProtocol;
using UnityEngine;

public class RewardManager : ManagerTemplate<RewardManager>
{

    /// <summary>
    /// Last sign-in state, replaced whole on each PLAYER_SIGN_STATE_RESP; null until the first one
    /// arrives, so isHasQian and isLinQuJianPin need a response first.
    /// </summary>
    private PlayerSignStateResp mPSSData;
    /// <summary>
    /// Last liveness response; null until the first PLAYER_LIVENESS_DATA_RESP. OnSceneLoaded
    /// requests one only while this is null, and _GetLiveness compares it with the incoming
    /// response before replacing it.
    /// </summary>
    private PlayerLivenessDataResp mPLData;

    private SignDataTbl nSignData;
    public LivenessConfigTbl nLivenessTbl;
    public LuckDrawActivityConfigTbl luckDrawActivityTbl;
    public SecretaryDataTbl nSecretaryTbl;

    //每日免费抽奖数量
    private int mCurCount = 0;
    //炸金蛋奖励
    public ChickenInfoResp nChickenInfo = null;


    public RareEquipGuidecfgTbl RareItemGuidetpl;
    public MyPowerFDataTbl nMyPowerFDataTbl;
    public RandomEventContentTbl _luckytpl;
    public PlayerWybqResp nPlayerWybqResp;
    //type=7幸运奖励
    private LuckDrawActivityInfoResp _luckDrawActivityInfoResp_coin;
    //type=8幸运奖励
    private LuckDrawActivityInfoResp _luckDrawActivityInfoResp_gold;

    public LuckDrawActivityInfoResp luckDrawActivityInfoResp_coin
    {
        get { return _luckDrawActivityInfoResp_coin; }
    }

    public LuckDrawActivityInfoResp luckDrawActivityInfoResp_gold
    {
        get { return _luckDrawActivityInfoResp_gold; }
    }
    /// <summary>
    /// Set to 1 by _DailyTaskReds when at least one reward entry has status 1 and its config level
    /// is open to the player, otherwise 0; left at its last value while no liveness data is cached.
    /// </summary>
    public int DailyTaskReds = 0;
    
    private DataWheelLuckyTbl _tbl = null;
    private GetWheelInfoResp _wheelLuckyInfo = null;

    /// <summary>
    /// Loads the wheel table lazily on first access and keeps it. If the config lookup returns
    /// null, an error log is sent and the lookup is tried again on the next access, since _tbl
    /// stays null.
    /// </summary>
    public List<WheelLuckyData> datas
    {
        get
        {
            if (null == _tbl)
            {
                _tbl = ConfigDataManage.getInstance().DataWheelLuckyTbl;
                if (_tbl == null)
                {
                    ErrorLogManager.instance.SendErrorLog("Erro:Lost DataWheelLucky");
                }
            }

            return _tbl.data;
        }
    }

    public GetWheelInfoResp wheelLuckyInfo
    {
        get { return _wheelLuckyInfo; }
        set { _wheelLuckyInfo = value; }
    }
     

    /// <summary>
    /// Get wheel lucky data
    /// </summary>
    /// <param name="cfgId">Cfg identifier.</param>
    public WheelLuckyData GetWheelLuckyData(int cfgId)
    {
        // Returns the first row whose id equals cfgId, or null when none matches, as List.Find
        // does.
        return datas.Find(e => e.id == cfgId);
    }



    /// <summary>
    /// The table fields are filled before any listener is added, so handlers such as
    /// UpdateLuckDrawInfo can use them as soon as responses arrive.
    /// </summary>
    protected override void OnInit()
    {
        nLivenessTbl = ConfigDataManage.getInstance().LivenessConfigTbl;
        nSignData = ConfigDataManage.getInstance().SignDataTbl;
        luckDrawActivityTbl = ConfigDataManage.getInstance().LuckDrawActivityTbl;
        nMyPowerFDataTbl = ConfigDataManage.getInstance().MyPowerFDataTbl;
        _luckytpl = ConfigDataManage.getInstance().RandomEventContentTbl;
        nSecretaryTbl = ConfigDataManage.getInstance().SecretaryDataTbl;
        ProtocolManager.instance.AddProtocolListent(CommandCode.PLAYER_SIGN_STATE_RESP, _GetPlayerSign);

        ProtocolManager.instance.AddProtocolListent(CommandCode.PLAYER_LIVENESS_DATA_RESP, _GetLiveness);



        // FIRST_ENTER_MAP is bound with EventManager itself as the dispatcher, while
        // UPDATE_PLAYER_INFO is bound to PlayerManager; OnDispose must pass the same dispatcher
        // for each removal to match.
        EventManager.instance.AddEventListener(EventManager.instance, "FIRST_ENTER_MAP", OnSceneLoaded);

        EventManager.instance.AddEventListener(PlayerManager.instance, "UPDATE_PLAYER_INFO", updatePlayerInfo);


        ProtocolManager.instance.AddProtocolListent(CommandCode.CHICKEN_INFO_RESP, GetEatFoodTime);
        ProtocolManager.instance.AddProtocolListent(CommandCode.PLAYER_WYBQ_RESP, PlayerWyqb);

        ProtocolManager.instance.AddProtocolListent(CommandCode.GET_WHEEL_INFO_RESP, UpdateWheelInfo);
        ProtocolManager.instance.AddProtocolListent(CommandCode.LUCK_DRAW_ACTIVITY_INFO_RESP, UpdateLuckDrawInfo);
    }

    /// <summary>
    /// Returns the first config row with the given activityType, or null. UpdateLuckDrawInfo uses
    /// types 7 and 8 to decide which cached slot an incoming response id belongs to.
    /// </summary>
    public LuckDrawActivityData GetLuckDrawActivityDataByType(int type)
    {
        return luckDrawActivityTbl.data.Find(e => e.activityType == type);
    }

    //显示是否有奖励
    //硬币
    private bool canRewardSevenDayCoin = false;
    public bool CanRewardSevenDayCoin
    {
        get { return canRewardSevenDayCoin; }
    }

    //钻石，黄金
    private bool canRewardThreeDayCold = false;
    public bool CanRewardThreeDayCold
    {
        get { return canRewardThreeDayCold; }
    }

    /// <summary>
    /// Routes a lucky-draw response to the coin slot (type 7) or the gold slot (type 8) by matching
    /// its id against that type's config row. An id matching neither is not stored, but both red
    /// points are still recomputed and the event still fires, with isCoin false.
    /// </summary>
    private void UpdateLuckDrawInfo(params object[] args)
    {
        if (args[1] is LuckDrawActivityInfoResp)
        {
            LuckDrawActivityInfoResp resp = args[1] as LuckDrawActivityInfoResp;

            bool isCoin = false;
            //硬币七日活动
            if (GetLuckDrawActivityDataByType(7).id==resp.id)
            {
                _luckDrawActivityInfoResp_coin = resp;
                isCoin = true;
                // The flag starts true and is cleared by the first entry whose isopen is not 2. It
                // stays true only when every entry has isopen 2: values {2,2,1} give false, and an
                // empty data array leaves it true.
                canRewardSevenDayCoin = true;
                for (int i = 0; i < _luckDrawActivityInfoResp_coin.data.Length;i++ )
                {
                    if (_luckDrawActivityInfoResp_coin.data[i].isopen != 2)
                    {
                        canRewardSevenDayCoin = false;
                        break;
                    }
                }
            }
           else if (GetLuckDrawActivityDataByType(8).id == resp.id)
            {
                _luckDrawActivityInfoResp_gold = resp;
                // Same all-entries rule as the coin branch, applied to the gold response.
                canRewardThreeDayCold = true;
                for (int i = 0; i < _luckDrawActivityInfoResp_gold.data.Length; i++)
                {
                    if (_luckDrawActivityInfoResp_gold.data[i].isopen != 2)
                    {
                        canRewardThreeDayCold = false;
                        break;
                    }
                }
            }
            // Both red points are refreshed whichever branch matched, so the slot that was not
            // touched is re-sent with its unchanged state.
            isShowGoldThreeRedPoint();
            isShowCoinSevenRedPoint();     
           // isCoin tells listeners whether the coin activity changed; it is false both for gold
           // and for an unmatched id.
           EventManager.instance.DispatchEvent(EventManager.instance, "UPDATE_LUCK_DRAW_INFO", isCoin);
        }
        else
        {
            Debug.LogError("UpdateLuckDrawInfo null");
        }
  
    }


    /// <summary>
    /// Shows OS_COIN_SEVEN when a coin response is cached and either times is above zero or the
    /// all-entries flag is set. For example, times 0 with the flag false gives no point. With no
    /// cached response the point is cleared.
    /// </summary>
    public void isShowCoinSevenRedPoint()
    {
        bool isShow = false;
        if (luckDrawActivityInfoResp_coin != null)
        {
            if (luckDrawActivityInfoResp_coin.times>0||canRewardSevenDayCoin)
            {
                isShow = true;
            }
        }

        RedPointManager.instance.updateRedPoint("OS_COIN_SEVEN", isShow);
    }

    /// <summary>
    /// Same rule as the coin point, for OS_GOLD_THREE and the gold response.
    /// </summary>
    public void isShowGoldThreeRedPoint()
    {
        bool isShow = false;
        if (luckDrawActivityInfoResp_gold != null)
        {
            if (luckDrawActivityInfoResp_gold.times > 0 || canRewardThreeDayCold)
            {
                isShow = true;
            }
        }
        RedPointManager.instance.updateRedPoint("OS_GOLD_THREE", isShow);

    }

    /// <summary>
    /// Always caches the power list. It asks PowerPanel to rebuild its buttons only if UIManager
    /// currently returns that panel; otherwise only the cache changes.
    /// </summary>
    private void PlayerWyqb(params object[] args)
    {
        nPlayerWybqResp = args[1] as PlayerWybqResp;
        PowerPanel p = (PowerPanel)ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/Reward/PowerPanel");
        if (p!=null)
        {
            p.CreatePowBt();
        }
    }
    /// <summary>
    /// Linear search by id in the cached power list. When nothing matches, a new default PlayerWybq
    /// is returned instead of null, so callers get an object either way. A PLAYER_WYBQ_RESP must
    /// have been cached first.
    /// </summary>
    public PlayerWybq getPlayerWybq(int id)
    {
        for (int i = 0; i < nPlayerWybqResp.powers.Length; i++)
        {
            if (id == nPlayerWybqResp.powers[i].id)
            {
                return nPlayerWybqResp.powers[i];
            }
        }
        return new PlayerWybq();
    }

    /// <summary>
    /// Mirrors OnInit: each handler is removed with the same command code or event name, and the
    /// same dispatcher, that it was added with.
    /// </summary>
    protected override void OnDispose()
    {
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.PLAYER_SIGN_STATE_RESP, _GetPlayerSign);

        ProtocolManager.instance.RemoveProtocolListent(CommandCode.PLAYER_LIVENESS_DATA_RESP, _GetLiveness);


        ProtocolManager.instance.RemoveProtocolListent(CommandCode.CHICKEN_INFO_RESP, GetEatFoodTime);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.PLAYER_WYBQ_RESP, PlayerWyqb);

        ProtocolManager.instance.RemoveProtocolListent(CommandCode.GET_WHEEL_INFO_RESP, UpdateWheelInfo);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.LUCK_DRAW_ACTIVITY_INFO_RESP, UpdateLuckDrawInfo);
        EventManager.instance.RemoveEventListener(EventManager.instance, "FIRST_ENTER_MAP", OnSceneLoaded);
        EventManager.instance.RemoveEventListener(PlayerManager.instance, "UPDATE_PLAYER_INFO", updatePlayerInfo);
    }

    #region 新转盘

    public GetWheelInfoResp nNewBigWheelResp;
    /// <summary>
    /// The field is assigned before BigWheelLogic recomputes the wheel red point.
    /// </summary>
    private void UpdateWheelInfo(params object[] args)
    {
        nNewBigWheelResp = args[1] as GetWheelInfoResp;
        BigWheelLogic.UpdateBigWheelRedPoint();
    }

    #endregion


    //吃鸡奖励
    private void GetEatFoodTime(params object[] args)
    {
        // Stored before the check because UpdateShineFor_Eat reads nChickenInfo, not the argument.
        // The daily dungeon shine is refreshed on every chicken response.
        nChickenInfo = args[1] as ChickenInfoResp;
        DungeonsManager.instance.UpdateShineFor_RiChang();
        bool IsShowDian = UpdateShineFor_Eat();
        // Every response that leaves the point on opens CampWarPanel again, with "chicken" passed
        // as the argument.
        if (IsShowDian == true)
        {
            //如果红点出现，相当于是自动弹出面板
            ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/CampWar/CampWarPanel", true, "chicken");
        }
    }

    /// <summary>
    /// True only when chicken info exists, open_time is non-zero and timestamp is earlier than
    /// open_time. For example, timestamp 100 with open_time 160 gives true, while open_time 0
    /// always gives false.
    /// </summary>
    public bool UpdateShineFor_Eat()
    {
        bool IsShowDian = false;
        if (nChickenInfo != null && nChickenInfo.open_time != 0)
        {
            if (nChickenInfo.timestamp < nChickenInfo.open_time)
            {
                IsShowDian = true;
            }
        }
        return IsShowDian;
    }
    /// <summary>
    /// On each player info update, refreshes the FET_MISHU function node with data 0, then
    /// recomputes the daily task flag.
    /// </summary>
    private void updatePlayerInfo(params object[] args)
    {
        int param1 = 0;
        RedPointEventData _data = new RedPointEventData(RedPointEventData.FuncType.FET_MISHU, param1);
        ManagerTemplate<RedPointManager>.instance.updateFuncUnitNode((int)_data._FunctionType, _data.nData, true);
        _DailyTaskReds();
    }

    /// <summary>
    /// Returns before the first liveness response without touching DailyTaskReds or sending the
    /// event. Otherwise it resets the flag, sets it to 1 at the first reward entry with status 1
    /// whose config level is open, and dispatches VITALITY_SHOW_RED from RewardManager.instance.
    /// </summary>
    public void _DailyTaskReds()
    {
        if (mPLData == null)
        {
            return;
        }

        DailyTaskReds = 0;
        for (int i = 0; i < mPLData.reward_infos.Length; i++)
        {
            LivenessData nLivenessData = GetLivenessData(mPLData.reward_infos[i].index);
            if (mPLData.reward_infos[i].status == 1 && ManagerTemplate<PlayerManager>.instance.isOpenUI(nLivenessData.lv))
            {
                DailyTaskReds = 1;
                break;
            }
        }
        //通知红点算法外调到RedPointManager中
        EventManager.instance.DispatchEvent(RewardManager.instance, "VITALITY_SHOW_RED");
    }

    /// <summary>
    /// Requests liveness data on map entry only while none is cached; once a response is stored,
    /// later map entries send nothing.
    /// </summary>
    private void OnSceneLoaded(params object[] args)
    {
        if (mPLData == null)
        {
            ProtocolManager.instance.SendMessage(CommandCode.PLAYER_LIVENESS_DATA_REQ, new PlayerLivenessDataReq());
        }
    }

    /// <summary>
    /// Returns the task entry whose index equals id, or null; mPLData must already be set.
    /// </summary>
    public PlayerLivenessTaskInfo getLivenessTaskInfo(int id)
    {
        for (int i = 0; i < mPLData.task_infos.Length; i++)
        {
            if (mPLData.task_infos[i].index == id)
            {
                return mPLData.task_infos[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Chooses a liveness config row in two passes over the task list, both skipping rows whose
    /// level is not open. The first pass takes the smallest no among tasks whose reward status is
    /// 1. Only if that finds nothing does the second take the smallest no among status 0. Example:
    /// open tasks with (no, status) (3,0), (5,1), (7,1) give no 5; if all three were status 0, the
    /// result would be no 3.
    /// </summary>
    public LivenessData getMinLivenessTaskInfo()
    {
        if (mPLData == null || mPLData.task_infos == null || mPLData.task_infos.Length == 0)
        {
            return null;
        }
        // minno is shared by both passes. The second pass runs only when ret is still null, so
        // minno is still int.MaxValue there.
        int minno = int.MaxValue;
        LivenessData ret = null;
        for (int i = 0; i < mPLData.task_infos.Length; i++)
        {
            LivenessData nLivenessData = GetLivenessData(mPLData.task_infos[i].index);
            if (!ManagerTemplate<PlayerManager>.instance.isOpenUI(nLivenessData.lv))
            {
                continue;
            }
            PlayerLivenessRewardInfo sltri = getLivenessRewarInfo(mPLData.task_infos[i].index);
            if (sltri.status == 1)
            {
                int no = nLivenessData.no;
                if (no < minno)
                {
                    minno = no;
                    ret = nLivenessData;
                    continue;
                }
            }
        }


        if (ret != null)
        {
            return ret;
        }

        for (int i = 0; i < mPLData.task_infos.Length; i++)
        {
            LivenessData nLivenessData = GetLivenessData(mPLData.task_infos[i].index);
            if (!ManagerTemplate<PlayerManager>.instance.isOpenUI(nLivenessData.lv))
            {
                continue;
            }
            PlayerLivenessRewardInfo sltri = getLivenessRewarInfo(mPLData.task_infos[i].index);
            if (sltri.status == 0)
            {
                int no = nLivenessData.no;
                if (no < minno)
                {
                    minno = no;
                    ret = nLivenessData;
                    continue;
                }
            }

        }

        return ret;
    }

    /// <summary>
    /// Finds the reward entry with the same index as a task entry, which is how
    /// getMinLivenessTaskInfo pairs them; returns null when none matches.
    /// </summary>
    public PlayerLivenessRewardInfo getLivenessRewarInfo(int id)
    {
        for (int i = 0; i < mPLData.reward_infos.Length; i++)
        {
            if (mPLData.reward_infos[i].index == id)
            {
                return mPLData.reward_infos[i];
            }
        }
        return null;
    }
    
    /// <summary>
    /// Current liveness points from the cached response; mPLData must be set.
    /// </summary>
    public int _GetLivenessNum()
    {
        return mPLData.liveness;
    }

    /// <summary>
    /// Counts reward entries with status 1 or 2, and returns 0 before any liveness data arrives.
    /// For example, statuses {0,1,2,1} give 3.
    /// </summary>
    public int GetFinishedLivenessCount()
    {
        int ret = 0;
        if (mPLData != null)
        {
            for (int i = 0; i < mPLData.reward_infos.Length; i++)
            {
                if (mPLData.reward_infos[i].status == 1 || mPLData.reward_infos[i].status == 2)
                {
                    ret++;
                }
            }
        }
        return ret;
    }
    /// <summary>
    /// Before replacing the cache, compares old and new reward entries matched by no. If one has
    /// newly reached status 1, ActiveTaskID is briefly swapped to that task's index, the daily task
    /// shortcut is refreshed, and the previous id is restored.
    /// </summary>
    private void _GetLiveness(params object[] args)
    {

        PlayerLivenessDataResp plr = args[1] as PlayerLivenessDataResp;
        if (mPLData != null)
        {
            bool isnew = false;
            int activeid = 0;
            for (int i = 0; i < plr.reward_infos.Length; i++)
            {
                for (int j = 0; j < mPLData.reward_infos.Length; j++)
                {
                    if (plr.reward_infos[i].no == mPLData.reward_infos[j].no)
                    {
                        if (plr.reward_infos[i].status == 1 && mPLData.reward_infos[j].status != 1)
                        {
                            isnew = true;
                            // break leaves only the inner loop, so the outer loop keeps going and
                            // a later newly reached entry overwrites activeid; the last one found
                            // wins.
                            activeid = plr.task_infos[i].index;
                            break;
                        }
                    }
                }
            }

            if (isnew)
            {
                // The saved id is written back right after the shortcut refresh, so ActiveTaskID
                // holds activeid only during that call.
                long v = TaskManager.instance.ActiveTaskID;
                TaskManager.instance.ActiveTaskID = activeid;
                if (TaskShortcutInfo.Instance() != null)
                {
                    TaskShortcutInfo.Instance().UpdateDailyTaskInfo(false);
                }
                TaskManager.instance.ActiveTaskID = v;
            }
        }


        mPLData = args[1] as PlayerLivenessDataResp;
        // Daily counts reward entries with status 1; statuses {1,0,1} give 2. The same count feeds
        // the FET_VITALITY node and the DAILY_TASK red point, and the vitality panel is refreshed
        // only if it is currently open.
        int Daily = 0;

        for (int i = 0; i < mPLData.reward_infos.Length; i++)
        {
            if (mPLData.reward_infos[i].status == 1)
            {
                Daily += 1;
            }

        }

        RedPointEventData _data = new RedPointEventData(RedPointEventData.FuncType.FET_VITALITY, Daily);
        RedPointManager.instance.updateFuncUnitNode((int)_data._FunctionType, _data.nData, true);
        RedPointManager.instance.updateRedPoint("DAILY_TASK", Daily);
        EventManager.instance.DispatchEvent(EventManager.instance, "UPDATE_VITALITY_INFO");
        VitalityPanel vit = (VitalityPanel)ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/Reward/NewVitalityRewardPanel");
        if (vit)
        {
            vit.updateValue();
        }
    }

    /// <summary>
    /// Returns the first sign row whose type and index both match, or null when none does.
    /// </summary>
    public SignTemplate getTemplate(int type, int index)
    {
        int length = 0;
        for (int i = 0; i < nSignData.data.Count; i++)
        {
            if (nSignData.data[i].type == type)
            {
                if (nSignData.data[i].index == index)
                {
                    return nSignData.data[i];
                }
                length++;
            }
        }

        return null;
    }

    //签到{
    private void _GetPlayerSign(params object[] args)
    {
        mPSSData = args[1] as PlayerSignStateResp;
        // DayOfWeek numbers Sunday 0 and Monday to Saturday 1 to 6, so Sunday is remapped to
        // ConfigGroup.DAY_SUNDAY before the signed-day check. On a Wednesday, day is 3.
        int day = (int)System.DateTime.Now.DayOfWeek;
        if (day == 0)
        {
            day = ConfigGroup.DAY_SUNDAY;
        }
        int isRed = 0;
        // The weekly red point is 1 while today is missing from signed_days and 0 once it is
        // there.
        if (isHasQian(day) == false)
        {
            isRed = 1;
        }
        RedPointEventData _data = new RedPointEventData(RedPointEventData.FuncType.FET_WEEKTAKE, isRed);
        RedPointManager.instance.updateFuncUnitNode((int)_data._FunctionType, _data.nData, true);
        WeekTakePanel tPanel = (WeekTakePanel)ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/Reward/WeekTakePanel");
        if (tPanel)
        {
            tPanel.UpdateTianData();
        }
    }

    /// <summary>
    /// Number of signed days in the cached state, or 0 before any sign response.
    /// </summary>
    public int getQianDaoTianShu()
    {
        if (mPSSData == null)
        {
            return 0;
        }
        return mPSSData.signed_days.Length;
    }

    /// <summary>
    /// Casts the day number to byte and looks for it in signed_days; the cast keeps only the low 8
    /// bits of the int.
    /// </summary>
    public bool isHasQian(int id)
    {
        return mPSSData.signed_days.Contains((byte)id);
    }

    public bool isLinQuJianPin(int id)
    {
        // Same byte lookup, against token_award.
        return mPSSData.token_award.Contains((byte)id);
    }
    //}
    //活跃度{

    public LivenessData GetLivenessData(byte id)
    {
        // Returns the first liveness config row with this id, or null.
        return nLivenessTbl.data.Find(e => e.id == id);
    }
    public void GetWheelPanelInfoReq()
    {
        // Sent with no body; the reply is handled by UpdateWheelInfo through GET_WHEEL_INFO_RESP.
        ProtocolManager.instance.SendMessage(CommandCode.GET_WHEEL_INFO_REQ, null);
    }

    /// <summary>
    /// Starts the wheeling req.
    /// </summary>
    public void StartWheelingReq(object body)
    {
        ProtocolManager.instance.SendMessage(CommandCode.WHEEL_START_REQ, body);
    }

    /// <summary>
    /// 免费天数领取
    /// </summary>
    public void GetWheelingGoods()
    {
        ProtocolManager.instance.SendMessage(CommandCode.EXCHANGE_WHEEL_REQ, null);
    }

    /// <summary>
    /// Refreshs the wheel goods.
    /// </summary>
    public void RefreshWheelGoods(object body)
    {
        ProtocolManager.instance.SendMessage(CommandCode.REFRESH_WHEEL_REQ, body);
    }

    /// <summary>
    /// Starts the qianzuan wheeling req.
    /// </summary>
    public void StartQianZuanWheelingReq()
    {
        WheelGoldRechargePlayReq req = new WheelGoldRechargePlayReq();

        // The command code is passed as a raw number rather than a CommandCode member.
        ProtocolManager.instance.SendMessage(20072, req);
    }

    /// <summary>
    /// 钱庄免费天数领取
    /// </summary>
    public void GetQianZuanWheelingGoods()
    {
        ProtocolManager.instance.SendMessage(20073, new WheelGoldRechargeRewardReq());
    }

    /// <summary>
    /// 钱庄最优轮次请求
    /// </summary>
    public void GetQianZuanWheelingGoldRechargeBestRep()
    {
        WheelGoldRechargeBestReq req = new WheelGoldRechargeBestReq();
        req.op =1;
        // The request carries op 1; no reply listener for it is registered in this class.
        ProtocolManager.instance.SendMessage(20077, req);
    }
    //}
}
