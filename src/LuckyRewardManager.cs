/*
 * Holds one-arm-bandit reward and exchange state from server responses next to two config tables,
 * and drives two red points from them. SetExchangeInfo merges exchange progress and refreshes the
 * exchange point. UpdateRedPoint, which also runs on each backpack change, checks whether a spin
 * is both possible and affordable. The lookup helpers read tables loaded in OnInit, so
 * initialization must come first.
 */
using System;
using System.Collections.Generic;
using Config;
using PrireLin;
using PrireLin.Managers;
using NetProtocol;

public class LuckyRewardManager : ManagerTemplate<LuckyRewardManager>
{
	public OneArmBanditStateResp stateResp;

	public OneArmBanditHistoryResp bandHistory;

	public OneArmBanditExchangeInfoResp exchangeResp;

	public DataOneArmBanditExchangeTbl dataOneArmBanditExchangeTbl;

	public DataOneArmBanditTbl dataOneArmBanditTbl;

	private List<ExchangeProgress> exchangeProgress = new List<ExchangeProgress>();

	/// <summary>
	/// Merges server progress into the local list. An entry whose id already exists is replaced in
	/// place, keeping its position. An unknown id is appended at the end of the list.
	/// </summary>
	public void SetExchangeInfo(OneArmBanditExchangeInfoResp info)
	{
		exchangeResp = info;
		for (int i = 0; i < exchangeResp.progress.Length; i++)
		{
			int num = exchangeProgress.FindIndex((ExchangeProgress d) => d.id == exchangeResp.progress[i].id);
			if (num == -1)
			{
				exchangeProgress.Add(exchangeResp.progress[i]);
				continue;
			}
			// Insert pushes the old entry to num + 1, where it is removed. For example, the new
			// entry takes index 2 and the old one is dropped.
			exchangeProgress.Insert(num, exchangeResp.progress[i]);
			exchangeProgress.RemoveAt(num + 1);
		}
		CheckExchangeRedPoint();
		EventManager.instance.DispatchEvent(EventManager.instance, "EXCHANGEINFO_UPDATE", null);
	}

	private bool CheckExchangeRedPoint()
	{
		bool flag = CanExchange();
		ManagerTemplate<RedPointManager>.instance.updateRedPoint("FM_MODULE_SLOT_MACHINE_EXCHANGE", flag);
		return flag;
	}

	protected override void OnInit()
	{
		dataOneArmBanditTbl = ConfigDataManage.getInstance().DataOneArmBanditTbl;
		dataOneArmBanditExchangeTbl = ConfigDataManage.getInstance().DataOneArmBanditExchangeTbl;
		EventManager.instance.AddEventListener(EventManager.instance, "BACKPACK_UPDATE", OnGoodsInfoUpdate, false, false);
	}

	/// <summary>
	/// When a reward is available only the reward point is set; the exchange point is rechecked
	/// only in the other branch.
	/// </summary>
	public void UpdateRedPoint()
	{
		bool flag = CanGetReward();
		if (flag)
		{
			ManagerTemplate<RedPointManager>.instance.updateRedPoint("FM_MODULE_SLOT_MACHINE_REWARD", true);
		}
		else
		{
			CheckExchangeRedPoint();
			ManagerTemplate<RedPointManager>.instance.updateRedPoint("FM_MODULE_SLOT_MACHINE_REWARD", false);
		}
	}

	public bool CanGetReward()
	{
		return HaveChance() && CostEnough();
	}

	public bool CostEnough()
	{
		int type = ConfigDataManage.getInstance().DataContant.gambleCost.type;
		int costNum = ConfigDataManage.getInstance().DataContant.gambleCost.num;
		int ownedCount = ManagerTemplate<ItemManager>.instance.SpecifyItemCount(type);
		return costNum <= ownedCount;
	}

	public bool HaveChance()
	{
		// Before any state has arrived there is no spin. After that, spins remain while times is
		// below max_times.
		if (stateResp == null)
		{
			return false;
		}
		return stateResp.max_times > stateResp.times;
	}

	/// <summary>
	/// Returns true when any entry is fully met. Points are met when the cost is 0 or at most the
	/// owned points. Materials are met when none are needed, or when every progress slot has num at
	/// least max. An entry that needs materials but has no progress record never qualifies.
	/// </summary>
	public bool CanExchange()
	{
		if (dataOneArmBanditExchangeTbl == null)
		{
			return false;
		}
		if (exchangeResp == null)
		{
			return false;
		}
		for (int i = 0; i < dataOneArmBanditExchangeTbl.data.Count; i++)
		{
			CfgOneArmBanditExchange cfgOneArmBanditExchange = dataOneArmBanditExchangeTbl.data[i];
			ExchangeProgress exchangeItemByID = GetExchangeItemByID(cfgOneArmBanditExchange.id);
			bool pointsEnough = false;
			if (cfgOneArmBanditExchange.point == 0)
			{
				pointsEnough = true;
			}
			else if (cfgOneArmBanditExchange.point <= exchangeResp.point)
			{
				pointsEnough = true;
			}
			bool materialsDone = false;
			if (cfgOneArmBanditExchange.materials.Count < 1)
			{
				materialsDone = true;
			}
			else if (exchangeItemByID != null)
			{
				materialsDone = true;
				for (int j = 0; j < exchangeItemByID.progress.Length; j++)
				{
					if (exchangeItemByID.progress[j].max > exchangeItemByID.progress[j].num)
					{
						materialsDone = false;
					}
				}
			}
			if (materialsDone && pointsEnough)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Buckets the level into tens starting at 40: 0-49 gives 40, 57 gives 50 and 95 gives 90.
	/// Levels of 100 or more, or negative levels, fall through to 1.
	/// </summary>
	public int GetLuckyRewardLevel()
	{
		int lv = PlayerManager.me.lv;
		if (lv >= 0 && lv <= 49)
		{
			return 40;
		}
		if (lv >= 50 && lv <= 59)
		{
			return 50;
		}
		if (lv >= 60 && lv <= 69)
		{
			return 60;
		}
		if (lv >= 70 && lv <= 79)
		{
			return 70;
		}
		if (lv >= 80 && lv <= 89)
		{
			return 80;
		}
		if (lv >= 90 && lv <= 99)
		{
			return 90;
		}
		return 1;
	}

	protected override void OnDispose()
	{
		EventManager.instance.RemoveEventListener(EventManager.instance, "BACKPACK_UPDATE", OnGoodsInfoUpdate);
	}

	private void OnGoodsInfoUpdate(params object[] args)
	{
		UpdateRedPoint();
	}

	public CfgOneArmBandit GetRewardByID(int id)
	{
		return dataOneArmBanditTbl.data.Find((CfgOneArmBandit h) => h.id == id);
	}

	public ExchangeProgress GetExchangeItemByID(int id)
	{
		return exchangeProgress.Find((ExchangeProgress d) => d.id == id);
	}

	public CfgOneArmBanditExchange GetPointItemByID(int id)
	{
		return dataOneArmBanditExchangeTbl.data.Find((CfgOneArmBanditExchange h) => h.id == id);
	}

	/// <summary>
	/// Returns null when no config row has this id.
	/// </summary>
	public string GetRewardIconById(int id)
	{
		foreach (CfgOneArmBandit item in dataOneArmBanditTbl.data)
		{
			if (item.id == id)
			{
				return item.icon;
			}
		}
		return null;
	}
}
