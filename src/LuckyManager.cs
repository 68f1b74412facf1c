/*
 * Tracks lucky-draw state by combining three sources: static draw definitions from config tables,
 * per-draw used counts and cooldowns sent by the server into _luckyTimes, and VIP bonus counts
 * parsed on demand and cached per VIP level. The query methods combine these sources to decide
 * whether a draw is free, affordable or still cooling down. A ticker registered in OnInit re-runs
 * UpdateRedPoint every few server seconds, but nothing changes until hasOpenedPanel is set.
 */
using Config;
using PrireLin;
using PrireLin.Interfaces;
using PrireLin.Managers;
using PrireLin.Net.Protocol;
using NetProtocol;
using TypeNum = Config.TypeNum;
using PureMVC.Patterns;
using System.Collections.Generic;
using UnityEngine;

public class LuckyManager : ManagerTemplate<LuckyManager>
{
	public List<LuckyConfig> allLuckyConfig
	{
		get
		{
            return luckConfigTbl.data;
		}
	}

	public LuckyConfig GetLuckyConfig(int id)
	{
        return luckConfigTbl.data.Find(e => e.id == id);
	}

	/// <summary>
	/// Returns the seconds left on the cooldown by subtracting the current server seconds from the
	/// stored cd, e.g. cd 1000 at time 940 gives 60. A passed cooldown gives a negative value and
	/// an unknown id gives 0, and callers treat both as ready.
	/// </summary>
	public int GetCD(int id)
	{
		LuckyTimes[] luckyTimes = _luckyTimes;
		foreach (var luckyTime in luckyTimes)
		{
			if (id == luckyTime.id)
			{
				return luckyTime.cd - (int)ManagerTemplate<TimeManager>.instance.CurServerTimeSec();
			}
		}
		return 0;
	}

	public bool CanDoLuckyBoxFreely(LuckyConfig data)
	{
		if (GetRestTimes(data.id) <= 0)
		{
			return false;
		}
		if (GetCD(data.id) <= 0)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Picks the first cost option the player holds enough currency for. If none qualifies,
	/// isEnough is false and the first option is still returned, so costCurrency must not be empty.
	/// </summary>
	public CurrencyNum GetCurrencyNum(LuckyConfig data, ref bool isEnough)
	{
        CurrencyNum curNum = data.costCurrency.Find(
            e => ManagerTemplate<PlayerManager>.instance.GetProperty<int>(e.currency) >= e.num);

		if (curNum == null)
		{
			isEnough = false;
			return data.costCurrency[0];
		}

		isEnough = true;
		return curNum;
	}

	/// <summary>
	/// Unlike GetCurrencyNum, this returns null when no goods option is covered by the bag.
	/// </summary>
	public TypeNum GetGoodsNum(LuckyConfig data, ref bool isEnough)
	{
        TypeNum curNum = data.costGoods.Find(
            e => ManagerTemplate<ItemManager>.instance.SpecifyItemCount(e.type) >= e.num);
        
        if (curNum == null)
		{
			isEnough = false;
			return null;
		}
		isEnough = true;
		return curNum;
	}

	/// <summary>
	/// Lights LUCKY_REWARD on the first draw usable now. With free uses left, a finished cooldown
	/// or enough goods qualifies; with free uses gone, only enough goods does. If no draw
	/// qualifies, the point is cleared. ok needs no reset because GetGoodsNum sets it on every
	/// call.
	/// </summary>
	public void UpdateRedPoint()
	{
		if (!hasOpenedPanel)
		{
			return;
		}
        var ok = false;
        for (var i = 0; i < luckConfigTbl.data.Count; i++)
		{
            if (GetRestTimes(luckConfigTbl.data[i].id, luckConfigTbl.data[i].costFree.times) <= 0)
			{
                GetGoodsNum(luckConfigTbl.data[i], ref ok);
				if (ok)
				{
					ManagerTemplate<RedPointManager>.instance.updateRedPoint("LUCKY_REWARD", 1);
					return;
				}
				continue;
			}
            if (GetCD(luckConfigTbl.data[i].id) <= 0)
			{
				ManagerTemplate<RedPointManager>.instance.updateRedPoint("LUCKY_REWARD", 1);
				return;
			}
            GetGoodsNum(luckConfigTbl.data[i], ref ok);
			if (ok)
			{
				ManagerTemplate<RedPointManager>.instance.updateRedPoint("LUCKY_REWARD", 1);
				return;
			}
		}
		ManagerTemplate<RedPointManager>.instance.updateRedPoint("LUCKY_REWARD", 0);
	}

	public int GetRestTimes(int id)
	{
		return GetRestTimes(id, GetLuckyConfig(id).costFree.times);
	}

	/// <summary>
	/// Allowance is configured uses plus the VIP bonus, minus server-reported uses, floored at 0.
	/// Example: 3 configured plus 2 VIP with 4 used gives 1; with 6 used it gives 0.
	/// </summary>
	public int GetRestTimes(int id, int configedTimes)
	{
		int num = configedTimes + GetVIPExtraTimes(id);
		if (num <= 0)
		{
			return 0;
		}
		return Mathf.Max(0, num - GetUsedLuckyTimes(id));
	}

	public int GetTotalLuckyTimes(int id)
	{
        return GetLuckyConfig(id).costFree.times + GetVIPExtraTimes(id);
	}

	public int GetVIPExtraTimes(int id)
	{
		return GetVIPExtraTimes((int)PlayerManager.me.vip, id);
	}

	/// <summary>
	/// A missing id makes Find return a default pair whose Value is 0. On a cache miss the list is
	/// built once and the call repeats, which then hits the cache.
	/// </summary>
	public int GetVIPExtraTimes(int vip, int id)
	{
		if (_vipExtraTimes.ContainsKey(vip))
		{
			var list = _vipExtraTimes[vip];
			var pair = list.Find(e => e.Key == id);
			return pair.Value;
		}
		_GenerateVIPExtraTimesData(vip);
		return GetVIPExtraTimes(vip, id);
	}

	private void _GenerateVIPExtraTimesData(int vip)
	{
        var str = ManagerTemplate<VipManager>.instance.GetVipPrivilege(vip, 40);
		if (_vipExtraTimes.ContainsKey(vip))
		{
			_vipExtraTimes[vip] = ManagerTemplate<VipManager>.instance.ParseVipExtraTimes(str);
		}
		else
		{
			_vipExtraTimes.Add(vip, ManagerTemplate<VipManager>.instance.ParseVipExtraTimes(str));
		}
	}

	public int GetUsedLuckyTimes(int id)
	{
		LuckyTimes[] luckyTimes = _luckyTimes;
		foreach (var luckyTime in luckyTimes)
		{
			if (id == luckyTime.id)
			{
				return luckyTime.times;
			}
		}
		return 0;
	}

	public long GetNextAvailableTime(int id)
	{
		LuckyTimes[] luckyTimes = _luckyTimes;
		foreach (var luckyTime in luckyTimes)
		{
			if (id == luckyTime.id)
			{
				return luckyTime.cd;
			}
		}
		return 0L;
	}

	public List<LuckyBaseConfig> allLuckyBaseCfg
	{
		get
		{
            return luckbaseTbl.data;
		}
	}

	public LuckyBaseConfig GetLuckBaseCfg(int type)
	{
        return luckbaseTbl.data.Find(e => e.type == type);
	}

	protected override void OnInit()
	{
        luckConfigTbl = ConfigDataManage.getInstance().LuckyConfigTbl;
        luckbaseTbl = ConfigDataManage.getInstance().LuckyBaseConfigTplTbl;
        ProtocolManager.instance.AddProtocolListent<PtAction<PlayerLuckyTimesResp>>(CommandCode.PLAYER_LUCKY_TIMES_RESP, _OnLuckyTimesUpdated);
        ProtocolManager.instance.AddProtocolListent(CommandCode.PLAYER_LUCKY_RESP, LuckyResp);
        ZALMERIOBaseEngine.AddTickObject(new LuckyTicker());
    }

	protected override void OnDispose()
	{
	    ProtocolManager.instance.RemoveProtocolListent(CommandCode.PLAYER_LUCKY_RESP, LuckyResp);
		ProtocolManager.instance.RemoveProtocolListent<PtAction<PlayerLuckyTimesResp>>(CommandCode.PLAYER_LUCKY_TIMES_RESP, _OnLuckyTimesUpdated);
	}

	/// <summary>
	/// Only a zero code is applied: the server array replaces the local one wholesale before
	/// LUCKY_TIMES_UPDATED is dispatched.
	/// </summary>
	private void _OnLuckyTimesUpdated(int code, PlayerLuckyTimesResp resp)
	{
		if (code == 0)
		{
			_luckyTimes = resp.times;
		    EventManager.instance.DispatchEvent(instance, "LUCKY_TIMES_UPDATED", null);
		}
	}

	private void LuckyResp(params object[] args)
	{
        var data = args[1] as PlayerLuckyResp;
        ((global::PureMVC.Interfaces.INotifier)Facade.Instance).SendNotification("lucky_show_reward_panel", data);
	}

    private LuckyConfigTbl luckConfigTbl {get; set; }
    private LuckyBaseConfigTplTbl luckbaseTbl { get; set; }

    /// <summary>
    /// Starts empty, so lookups made before the first server response report 0 uses and 0 cooldown.
    /// </summary>
    private LuckyTimes[] _luckyTimes = new LuckyTimes[0];

	private Dictionary<int, List<KeyValuePair<int, int>>> _vipExtraTimes = new Dictionary<int, List<KeyValuePair<int, int>>>();

	private class LuckyTicker : ITickObject
	{
		private const int INTERVAL = 3;

		private int _lastActionSeconds;

		/// <summary>
		/// Runs on every tick but acts only after at least 3 server seconds have passed since the
		/// last action.
		/// </summary>
		public void Update()
		{
			int num = (int)ManagerTemplate<TimeManager>.instance.CurServerTimeSec();
			if (ManagerTemplate<TimeManager>.instance.CurServerTimeSec() - _lastActionSeconds >= 3L)
			{
				_lastActionSeconds = num;
				ManagerTemplate<LuckyManager>.instance.UpdateRedPoint();
			}
		}
	}

	public bool hasOpenedPanel = false;
}
