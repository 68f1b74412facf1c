/*
 * Serializable record keyed by cardId and star. It holds an integer cost plus lists of goods
 * costs, currency costs, activation conditions and effect attributes.
 */
using System;
using System.Collections.Generic;

namespace Config
{
	[Serializable]
	public class CfgPlayerCardCost
	{
						public int cardId;
		public int star;
		public int cost;
		public List<PlayerCardCostGoods> goodsCost;
		public List<PlayerCardCostCurrency>currencyCost;
		public List<PlayerCardActiveConditions>condition;
		public List<PlayerCardCombinationAttrType>effectAttr;
		}
}
