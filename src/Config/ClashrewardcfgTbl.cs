using System.Collections.Generic;
using UnityEngine;

namespace Config
{
	/// <summary>
	/// Unity asset of clash ranking rewards. Each row covers rankHead to rankEnd and lists reward
	/// goods, currencies and titles with a text description.
	/// </summary>
	[System.Serializable]
	public class Clashrewardcfg
	{
		public int id;
		public int rankHead;
		public int rankEnd;
		public List<RewardGoodsType>   rewardGoods;
		public List<CurrencyType>   rewardCurrencyMoney;
		public List<RewardTitleType>   rewardTitle;
		public string rewardDes;
	}
	
	public class ClashrewardcfgTbl : ScriptableObject
	{
		public List<Clashrewardcfg> data;
	}
}
