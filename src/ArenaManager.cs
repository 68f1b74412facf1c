/*
 * Keeps the client's arena state in step with the server and answers the arena UI's questions
 * about it. OnInit caches two config tables and registers handlers. Full-info, new-info and
 * buy-count responses fill or patch mArenaInfo, the fight log and the opponent list, then refresh
 * the arena red point. Opponent details arrive one response at a time after FetchFightTargetInfo
 * sends a request for each listed opponent. During a live fight, status pushes and attribute
 * pushes update nowFightingStatus and the defender stored from the fight response. Each change is
 * announced through EventManager string events.
 */
using System.Collections.Generic;
using NetProtocol;
using Config;
using System;
using System.Reflection;
using PrireLin.Managers;
using PrireLin.Net.Protocol;
using System.Linq;
using UnityEngine;

public class ArenaManager : ManagerTemplate<ArenaManager>
{
    /// <summary>
    /// Numbered phases of a live arena fight. The server's nowStatus is compared against these as
    /// an int, and only Fighting is checked here.
    /// </summary>
    public enum ArenaFightStatus
    {
        None = 0,
        Init,
        Prepare,
        Fighting,
        Resulting,
    }
    public bool isInFight;
    public ClashMaxRankRewardResp maxRankRewardResp;
	/// <summary>
	/// Rows keyed by VIP level, each with a purchase cap (maxCount) and a base price plus a
	/// per-purchase increment (gold, addGold).
	/// </summary>
	private ClashcountcfgTbl _cctpl;
	/// <summary>
	/// Reward rows, each covering the inclusive rank range rankHead to rankEnd.
	/// </summary>
	private ClashrewardcfgTbl _crtpl;
	/// <summary>
	/// Null until the first full-info response arrives. After that, new-info, buy-count and
	/// reward-time updates patch this same object in place.
	/// </summary>
	private ClashInfoResp mArenaInfo;
	private ClashNewInfoResp mArenaNewInfo;
    /// <summary>
    /// Newest entry first, because new-info responses insert their single log at index 0.
    /// </summary>
    private List<ClashFightLog> mArenaFightLogList = new List<ClashFightLog>();
    /// <summary>
    /// The raw opponent list from the server. It may hold entries whose player_id is 0, which
    /// ArenaFightList filters out.
    /// </summary>
    private List<ClashFightList> mArenaFightTargetList = new List<ClashFightList>();
    /// <summary>
    /// Opponent details, filled one at a time by other-player responses. It is emptied whenever the
    /// opponent list is replaced.
    /// </summary>
    private List<PlayerAllInfo> mFightTargeInfoList = new List<PlayerAllInfo>();
    private PlayerAllInfo _targetPlayerInfo = null;
    public PlayerAllInfo targetPlayerInfo
    {
        get
        {
            return _targetPlayerInfo;
        }
        set
        {
            _targetPlayerInfo = value;
        }
    }
    /// <summary>
    /// The latest fight-phase push. While it is null, CanAttack allows attacking and
    /// GetCurrentStatusRestSceonds reports 0.
    /// </summary>
    private ArenaFightStatusUpdateResp _nowFightingStatus;
    public ArenaFightStatusUpdateResp nowFightingStatus
    {
        get 
        {
            return _nowFightingStatus;
        }
        set 
        { 
            _nowFightingStatus = value; 
        }
    }
    public ClashInfoResp ArenaInfo
    {
        get {
            return mArenaInfo; }
    }
    public List<ClashFightLog> ArenaFightLogList
    {
        get
        {
            return mArenaFightLogList;
        }
    }
    public List<PlayerAllInfo> FightTargetInfoList
    {
        get
        {
            return mFightTargeInfoList;
        }
    }
    public bool isFirstShine = true;
	public ArenaManager ()
	{
	}
	/// <summary>
	/// Registers two handler styles. Untyped handlers get args[0] as the error code and args[1] as
	/// the payload. Typed PtAction handlers get the error code and the payload directly. OnDispose
	/// must pass the same delegates with the same generic type, or the removal will not match.
	/// </summary>
	protected override void OnInit ()
	{
		_cctpl = ConfigDataManage.getInstance().ClashcountcfgTbl;
		_crtpl = ConfigDataManage.getInstance().ClashrewardcfgTbl;
		EventManager.instance.AddEventListener(EventManager.instance, "GET_HERO_INFO", GetArenaInfo);
        ProtocolManager.instance.AddProtocolListent(CommandCode.CLASH_INFO_RESP, _OnClashInfoResp);
        ProtocolManager.instance.AddProtocolListent(CommandCode.CLASH_NEW_INFO_RESP, _OnClashNewInfoResp);
        ProtocolManager.instance.AddProtocolListent(CommandCode.PLAYER_GET_OTHER_PLAYER_INFO_RESP, _OnGetOtherPlayerInfoResp);
        ProtocolManager.instance.AddProtocolListent(CommandCode.CLASH_BUY_COUNT_RESP, _OnBuyCountResp);

        ProtocolManager.instance.AddProtocolListent<PtAction<ArenaFightResp>>(CommandCode.ARENA_FIGHT_RESP, _OnArenaFightResponsed);
        ProtocolManager.instance.AddProtocolListent<PtAction<ArenaFightStatusUpdateResp>>(CommandCode.ARENA_FIGHT_STATUS_UPDATE_RESP, _OnArenaFightStatusUpdated);
        ProtocolManager.instance.AddProtocolListent<PtAction<ArenaFightOverResp>>(CommandCode.ARENA_FIGHT_OVER_RESP, _OnArenaFightResultResponsed);
        ProtocolManager.instance.AddProtocolListent<PtAction<ArenaPlayerChangeAttributeForInt64Resp>>(CommandCode.ARENA_PLAYER_CHANGE_ATTRIBUTE_FOR_INT64_RESP, _OnArenaFightPlayerUpdated);
	}
	protected override void OnDispose ()
	{
		EventManager.instance.RemoveEventListener(EventManager.instance, "GET_HERO_INFO", GetArenaInfo);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.CLASH_INFO_RESP, _OnClashInfoResp);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.CLASH_NEW_INFO_RESP, _OnClashNewInfoResp);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.PLAYER_GET_OTHER_PLAYER_INFO_RESP, _OnGetOtherPlayerInfoResp);
        ProtocolManager.instance.RemoveProtocolListent(CommandCode.CLASH_BUY_COUNT_RESP, _OnBuyCountResp);

        //Arena Fighting Protocol
        ProtocolManager.instance.RemoveProtocolListent<PtAction<ArenaFightResp>>(CommandCode.ARENA_FIGHT_RESP, _OnArenaFightResponsed);
        ProtocolManager.instance.RemoveProtocolListent<PtAction<ArenaFightStatusUpdateResp>>(CommandCode.ARENA_FIGHT_STATUS_UPDATE_RESP, _OnArenaFightStatusUpdated);
        ProtocolManager.instance.RemoveProtocolListent<PtAction<ArenaFightOverResp>>(CommandCode.ARENA_FIGHT_OVER_RESP, _OnArenaFightResultResponsed);
        ProtocolManager.instance.RemoveProtocolListent<PtAction<ArenaPlayerChangeAttributeForInt64Resp>>(CommandCode.ARENA_PLAYER_CHANGE_ATTRIBUTE_FOR_INT64_RESP, _OnArenaFightPlayerUpdated);
	}

    /// <summary>
    /// Handler for the GET_HERO_INFO event. It asks for full arena info only when the player owns
    /// function 36.
    /// </summary>
    private void GetArenaInfo(params object[] args)
    {
        if (PlayerManager.instance.CheckOwnFunction(36))
        {
            ProtocolManager.instance.SendMessage(CommandCode.CLASH_INFO_REQ);
        }
    }
    public long lastRefreshCD;
    /// <summary>
    /// lastRefreshCD is stamped before the function check, so it moves forward even when no request
    /// is sent.
    /// </summary>
    public void RefreshArenaInfo()
    {
        lastRefreshCD = TimeManager.instance.CurServerTimeSec();
        if (PlayerManager.instance.CheckOwnFunction(36))
        {
            ProtocolManager.instance.SendMessage(CommandCode.RANDOM_FIGHT_LIST_REQ);
        }
    }
    public void ReqArenaInfo()
    {
        if (PlayerManager.instance.CheckOwnFunction(36))
        {
            ProtocolManager.instance.SendMessage(CommandCode.CLASH_INFO_REQ);
        }
    }

    private void _OnClashInfoResp(params object[] args)
    {
        // A nonzero error code drops the response and leaves all cached state unchanged.
        if ((int)args[0] == 0)
        {
            var resp = args[1] as ClashInfoResp;
            mArenaInfo = resp;
            // The arrays are copied into new lists, so the later Insert on the log list works on a
            // resizable list.
            mArenaFightLogList = new List<ClashFightLog>(resp.fight_log);
            mArenaFightTargetList = new List<ClashFightList>(resp.fight_list);
            // Cached opponent details are dropped because the opponent list they described has
            // just been replaced.
            mFightTargeInfoList = new List<PlayerAllInfo>();
            EventManager.instance.DispatchEvent(ArenaManager.instance, "ARENA_GET_FULL_CLASH_INFO");

            OnChallengeCountUpdate();
            UpdateShineForJJC();
        }
    }
    /// <summary>
    /// 更新竞技场推荐闪烁
    /// </summary>
    public void UpdateShineForJJC()
    {
        // After 23:00, by the offset clock below, the red point is switched off. Otherwise it
        // stays on unless both challenges are used up and no rank reward is claimable.
        if (mArenaInfo != null)
        {
            // Adding server seconds to this origin gives a wall-clock time eight hours ahead of
            // UTC, so the hour test uses that offset.
            DateTime origin = DateTime.Parse("1970-1-1 8:00:00");
            if (origin.AddSeconds(ManagerTemplate<TimeManager>.instance.CurServerTimeSec()).Hour >= 23)
            {
                 ManagerTemplate<RedPointManager>.instance.updateRedPoint("MB_JJC", 0);
            }
            else
            {
                // For example, remain_count 0 with no claimable reward gives 0 (off). remain_count
                // 0 with a claimable reward gives 1. remain_count 3 always gives 1.
                int curShouldShine = mArenaInfo.remain_count <= 0 && !HasArenaRewardTake() ? 0 : 1;
                ManagerTemplate<RedPointManager>.instance.updateRedPoint("MB_JJC", curShouldShine);
            }
        }
    }

    private void _OnClashNewInfoResp(params object[] args)
    {
        if ((int)args[0] == 0)
        {
            var newinfo = args[1] as ClashNewInfoResp;
            // UpdateArenaInfo writes into mArenaInfo, so it relies on a full-info response having
            // arrived first.
            UpdateArenaInfo(newinfo);
            OnChallengeCountUpdate();
        }
    }
    private void _OnGetOtherPlayerInfoResp(params object[] args)
    {
        if ((int)args[0] == 0)
        {
            var resp = args[1] as PlayerGetOtherPlayerInfoResp;
            // Details for players who are not in the current opponent list are ignored.
            var index = mArenaFightTargetList.FindIndex(e => e.player_id == resp.player_info.id);
            if (index != -1)
            {
                // Keeps at most four entries, and skips an entry the list already Contains. The
                // event fires only when something is actually added.
                if (!mFightTargeInfoList.Contains(resp.player_info) && mFightTargeInfoList.Count < 4)
                {
                    mFightTargeInfoList.Add(resp.player_info);
                    EventManager.instance.DispatchEvent(ArenaManager.instance, "ARENA_GET_FIGHT_TARGET_INFO");
                }
            }
            
        }
    }
    private void _OnBuyCountResp(params object[] args)
    {
        if ((int)args[0] == 0)
        {
            var resp = args[1] as ClashBuyCountResp;
            // The outer code is the transport error, and result is the purchase outcome. Only a
            // success on both updates the counts.
            if(resp.result == 0)
            {
                mArenaInfo.remain_count = resp.remain_count;
                mArenaInfo.buy_count = resp.buy_count;
                EventManager.instance.DispatchEvent(ArenaManager.instance, "ARENA_CHALLENGE_CHANCE_UPDATE");
                OnChallengeCountUpdate();
            }
        }
    }

	/// <summary>
	/// Patches rank, counts, reward data and the opponent list into the existing info object. A
	/// null newinfo changes nothing.
	/// </summary>
	private void UpdateArenaInfo(ClashNewInfoResp newinfo)
	{
        if (newinfo != null)
            {
                mArenaInfo.rank = newinfo.rank;
                mArenaInfo.remain_count = newinfo.remain_count;
                mArenaInfo.max_count = newinfo.max_count;
                mArenaInfo.win_count = newinfo.win_count;

                mArenaInfo.rank_reward = newinfo.rank_reward;
                mArenaInfo.fight_list = newinfo.fight_list;

                // Each new-info response carries one log entry, which becomes the newest log.
                mArenaFightLogList.Insert(0, newinfo.fight_log);
                mArenaFightTargetList = new List<ClashFightList>(newinfo.fight_list);

                // Cleared so that stale opponent details are not shown against the new list.
                // FetchFightTargetInfo refills it.
                mFightTargeInfoList = new List<PlayerAllInfo>();
            }
	}


    private void OnChallengeCountUpdate()
    {
        if (mArenaInfo != null)
        {
            UpdateShineForJJC();
        }
    }

    /// <summary>
    /// Sends one request per nonzero opponent. The replies land in _OnGetOtherPlayerInfoResp, which
    /// stops adding at four entries.
    /// </summary>
    public void FetchFightTargetInfo()
    {
        if (ArenaFightList.Count > 0)
        {
            foreach (var item in ArenaFightList)
            {
                if (item != null)
                {
                    ReqOtherPlayerInfo(item.player_id);
                }
            }
        }
    }

    public void ReqOtherPlayerInfo(long playerid)
    {
        PlayerGetOtherPlayerInfoReq req = new PlayerGetOtherPlayerInfoReq();
        req.id = playerid;
        ProtocolManager.instance.SendMessage(CommandCode.PLAYER_GET_OTHER_PLAYER_INFO_REQ, req);
    }

    /// <summary>
    /// Builds a new list on every read, containing only entries whose player_id is nonzero. Changes
    /// to it do not reach mArenaFightTargetList.
    /// </summary>
    public List<ClashFightList> ArenaFightList
    {
        get
        {
            List<ClashFightList> fightTargets = new List<ClashFightList>();
            foreach (var item in mArenaFightTargetList)
            {
                if (item.player_id != 0)
                {
                    fightTargets.Add(item);
                }
            }
            return fightTargets;
        }
    }

    /// <summary>
    /// 检查是否能购买挑战次数
    /// false：当前vip购买无次数上限
    /// true：没有购买上限的时候
    /// </summary>
    /// <returns></returns>
    public bool CanBuyChallengeChance()
    {
        // Returns false when no row exists for the player's VIP level, or when buy_count has
        // reached that row's maxCount. Otherwise it returns true.
        bool can = true;
        Clashcountcfg cfg = GetClashCountCfg(PlayerManager.me.vip);
        if (cfg != null)
        {
            if (ArenaInfo.buy_count >= cfg.maxCount)
            {
                can = false;
            }
        }
        else
        {
            can = false;
        }
        return can;
    }

    public int GetNextVip()
    {
        // Returns the VIP of the first row, in table order, above the player's VIP whose cap
        // exceeds the purchases made. It returns -1 when no such row exists. For example, at VIP 2
        // with 5 buys, the first row with vip 3 or higher and maxCount 6 or higher is chosen.
        Clashcountcfg cfg = _cctpl.data.Find(e => e.maxCount > ArenaInfo.buy_count && e.vip > PlayerManager.me.vip);
        if(cfg == null)
        {
            return -1;
        }
        return cfg.vip;
    }

    /// <summary>
    /// 计算购买挑战次数花费
    /// </summary>
    /// <returns></returns>
    public int CalBuyChallengeChanceCost()
    {
        int buyPrice = 0;
        Clashcountcfg cfg = GetClashCountCfg(PlayerManager.me.vip);
        // The price grows linearly with purchases already made. With gold 50, addGold 10 and
        // buy_count 2, the cost is 50 + 2*10 = 70.
        buyPrice = cfg.gold + ArenaInfo.buy_count * cfg.addGold;
        return buyPrice;
    }

    /// <summary>
    /// 计算当前竞技状态
    /// 1：可挑战
    /// 2：当前vip无购买次数
    /// 3：可以购买
    /// 4：已达到购买上限
    /// </summary>
    /// <returns></returns>
    public int CalCanChallenge()
    {
        // Only an empty remain_count leads past 1. VIP 0 gives 2. A VIP with purchases left gives
        // 3. A VIP with no row, or with its cap reached, gives 4.
        int result = 1;
        if(ArenaInfo.remain_count == 0)
        {
            if (PlayerManager.me.vip <= 0)
            {
                result = 2;
            }
            else if (CanBuyChallengeChance())
            {
                result = 3;
            }
            else
            {
                result = 4;
            }
        }
        return result;
    }

    /// <summary>
    /// 名次奖励记录 
    /// </summary>
    /// <returns></returns>
    public string GetArenaRewardDes()
    {
        // Adds one line per reward row, in table order. The row whose rank range contains the
        // current rank gets one color tag and every other row gets the other, so the matching
        // reward stands out.
        string result = string.Empty;
        foreach (var item in _crtpl.data)
        {
            if (ArenaInfo.rank <= item.rankEnd && ArenaInfo.rank >= item.rankHead)
            {
                result += string.Format("[44fd6c]{0}[-]\n", item.rewardDes);
            }
            else
            {
                result += string.Format("[ff0000]{0}[-]\n", item.rewardDes);
            }
        }
        return result;
    }

    public List<InvGameItem> GetRewardItemlist(Clashrewardcfg cfg)
    {
        List<InvGameItem> ret = new List<InvGameItem>();
        if (cfg != null)
        {
            foreach (var item in cfg.rewardGoods)
            {
                // Goods rewards use the config id directly, with the amount narrowed to short as
                // the count argument.
                ret.Add(new InvGameItem(item.cfgId, 0, (short)item.num));
            }
            foreach (var item in cfg.rewardCurrencyMoney)
            {
                long cfgId = ItemManager.instance.GetCurrencyCfgID(item.currencyId);
                // Currency rewards are mapped to an item config id, and their amount goes in the
                // fourth constructor argument instead of the count.
                ret.Add(new InvGameItem(cfgId, 0, 0, item.num));
            }
        }
        return ret;
    }

    public Clashcountcfg GetClashCountCfg(int viplv)
    {
        // Returns the first row with exactly this VIP level, or null when the table has none.
        return _cctpl.data.Find(e => e.vip == viplv);
    }

    public List<Clashrewardcfg> ArenaRewardCfgList
    {
        get
        {
            return _crtpl.data;
        }
    }

    public int GetArenaRewardStatus(Clashrewardcfg cfg)
    {
        if(ArenaInfo == null)
        {
            return ARENA_REWARDS_STATUS_NOT_AVAILABLE;
        }
        int status = ARENA_REWARDS_STATUS_NOT_AVAILABLE;

        // The range test uses rank_reward.rank, the rank recorded for the reward, not the current
        // ArenaInfo.rank. For example, with rank 7 in row 5..10 and get_time earlier than now, the
        // status is AVAILABLE. With get_time at or after now, it is HAS_CLAIMED. Rows outside the
        // range are NOT_AVAILABLE.
        if (ArenaInfo.rank_reward.rank <= cfg.rankEnd && ArenaInfo.rank_reward.rank >= cfg.rankHead)
        {
            //可领取的状态有2种（可领、已领）真实可领：领取时间比当前早，不可领：领取时间比当前时间晚
            if (ArenaInfo.rank_reward.get_time < TimeManager.instance.CurServerTimeSec())
            {
                status = ARENA_REWARDS_STATUS_AVAILABLE;
            }
            else
            {
                status = ARENA_REWARDS_STATUS_HAS_CLAIMED;
            }
        }
        return status;
    }

    public const string ARENA_GET_FIGHT_TARGET_INFO = ArenaNotes.ARENA_GET_FIGHT_TARGET_INFO;
    public const string ARENA_GET_FULL_CLASH_INFO = ArenaNotes.ARENA_GET_FULL_CLASH_INFO;
    /// <summary>Reward status by the reward row's names (the ARENA_REWARDS_STATUS_* values).</summary>
    public enum RewardStatus { UNAVAILE = 1, AVAILE = 2, ALREADY_TAKE = 3 }

    public const int ARENA_REWARDS_STATUS_NOT_AVAILABLE = 1;
    /// <summary>
    /// 可领取
    /// </summary>
    public const int ARENA_REWARDS_STATUS_AVAILABLE = 2;
    /// <summary>
    /// 已领取
    /// </summary>
    public const int ARENA_REWARDS_STATUS_HAS_CLAIMED = 3;

    /// <summary>
    /// True as soon as any reward row reports AVAILABLE. Because the range test uses one recorded
    /// rank, at most the rows covering that rank can match.
    /// </summary>
    public bool HasArenaRewardTake()
    {
        foreach(var item in ArenaRewardCfgList)
        {
            if(GetArenaRewardStatus(item) == ARENA_REWARDS_STATUS_AVAILABLE)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The stored time alone decides the claimed state. A value not earlier than the current server
    /// second reads as claimed in GetArenaRewardStatus.
    /// </summary>
    public void UpdateTakeArenaRewardTime(int gettime)
    {
        mArenaInfo.rank_reward.get_time = gettime;
    }

    /// <summary>
    /// 玩家数值属性变化 
    /// 信息对应
    /// </summary>
    /// <param name="errCode"></param>
    /// <param name="resp"></param>
    private void _OnArenaFightPlayerUpdated(int errCode, ArenaPlayerChangeAttributeForInt64Resp resp)
    {
        if (errCode == (int)ErrorDef.Error.ERROR_SUCCESS)
        {
            // Attribute pushes are applied to the defender stored by the fight response. When none
            // is stored, nothing changes, but the event still fires.
            _UpdatePlayerIntProperty(resp, targetPlayerInfo);
            EventManager.instance.DispatchEvent(ArenaManager.instance, "ARENA_FIGHT_TARGET_UPDATED");
        }
    }

    /// <summary>
    /// Each change entry's index is cast to the property enum, and the enum name is used as the
    /// field name on the player object. The 64-bit value is then cast to that field's type before
    /// it is set.
    /// </summary>
    private void _UpdatePlayerIntProperty(ArenaPlayerChangeAttributeForInt64Resp updateData, PlayerAllInfo updateTarget)
    {
        PlayerProperty.IntPropertyUpdateType itemProperty = PlayerProperty.IntPropertyUpdateType.None;
        if (updateTarget != null)
        {
            for (int i = 0; i < updateData.change_list.Length; i++)
            {
                PlayerChangeInt64 tempChangeItem = updateData.change_list[i];
                itemProperty = (PlayerProperty.IntPropertyUpdateType)tempChangeItem.index;
                Type playerInfoType = updateTarget.GetType();
                // GetField with no binding flags finds only public fields, so an index whose enum
                // name matches no public field is skipped silently.
                FieldInfo fieldInfo = playerInfoType.GetField(itemProperty.ToString());
                if (fieldInfo != null)
                {
                    var fType = fieldInfo.FieldType;
                    if (fType == typeof(byte))
                    {
                        fieldInfo.SetValue(updateTarget, (byte)tempChangeItem.data);
                    }
                    else if (fType == typeof(short))
                    {
                        fieldInfo.SetValue(updateTarget, (short)tempChangeItem.data);
                    }
                    else if (fType == typeof(int))
                    {
                        fieldInfo.SetValue(updateTarget, (int)tempChangeItem.data);
                    }
                    else if (fType == typeof(long))
                    {
                        fieldInfo.SetValue(updateTarget, tempChangeItem.data);
                    }
                    else
                    {
                        // Fields of any other type are logged and left unchanged, and the loop
                        // moves on to the next entry.
                        DaltaVo.LogError("PlayerManager UpdatePlayer  Int  Property type not exist!");
                        continue;
                    }
                }
            }
        }
    }

    public bool CanAttack()
    {
        // Attacking is allowed when no fight status has arrived yet, when the status is Fighting,
        // or when the current scene's type is not 15.
        return ((nowFightingStatus == null || nowFightingStatus.nowStatus == (int)ArenaFightStatus.Fighting || !(15 == MapSceneManager.instance.getCurMapInfo().sceneType)));
    }

    public int GetCurrentStatusRestSceonds()
    {
        if(nowFightingStatus == null)
        {
            return 0;
        }
        // The value can go negative once finish_time has passed. For example, finish_time 1000 at
        // server second 970 gives 30, and at second 1010 it gives -10.
        return nowFightingStatus.finish_time - (int)TimeManager.instance.CurServerTimeSec();
    }

    private void _OnArenaFightStatusUpdated(int errCode, ArenaFightStatusUpdateResp resp)
    {
        if (errCode == (int)ErrorDef.Error.ERROR_SUCCESS)
        {
            // The whole push replaces the previous status, so the phase and finish_time always
            // come from the same message.
            nowFightingStatus = resp;
            EventManager.instance.DispatchEvent(ArenaManager.instance, "ARENA_FIGHT_STATUS_UPDATED");
        }
    }
    private void _OnArenaFightResultResponsed(int errCode, ArenaFightOverResp resp)
    {
        if (errCode == (int)ErrorDef.Error.ERROR_SUCCESS)
        {
            EventManager.instance.DispatchEvent(ArenaManager.instance, "ARENA_FIGHT_RESULT_UPDATED", resp);
           
        }
    }
    private void _OnArenaFightResponsed(int errCode, ArenaFightResp resp)
    {
        if (errCode == (int)ErrorDef.Error.ERROR_SUCCESS)
        {
            UIManager.instance.CloseUIPanel("UI/Prefab/Arena/ArenaPanel");
            // This defender is the object that later attribute pushes patch through
            // _UpdatePlayerIntProperty.
            _targetPlayerInfo = resp.defensePlayerInfo;
        }
    }
}
