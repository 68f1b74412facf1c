/*
 * Serializable record keyed by integer level. It holds a list of buff ids, DukeAttrType entries
 * and a maxNum, along with separate reward lists and cost lists, each split into goods and
 * currency.
 */
using System;
using System.Collections.Generic;

namespace Config
{
	[Serializable]
	public class CfgDuke
	{
						public int level;
		public string name;
		public string icon;
		public int needPlayerLv;
		public List<int> buffids;
		public int switchInterval;
		public List<DukeAttrType> attr;
		public int maxNum;
		public List<DukeRewardGoods> rewardGoods;
		public List<DukeRewardCurrency> rewardCurrency;
		public List<DukeCostCurrency> costCurrency;
		public List<DukeCostGoods> costGoods;
		}
}
