/*
 * Serializable record with times, level bounds, an npc and a cd value, plus TypeNum refresh costs
 * and OfferTaskCurrency double costs.
 */
using System;
using System.Collections.Generic;

namespace Config
{
	[Serializable]
	public class CfgDailyOffer
	{
						public int id;
		public int times;
		public List<TypeNum> refreshCost;
		public int npc;
		public int minLv;
		public int maxLv;
		public int cd;
		public List<OfferTaskCurrency> doubleCost;
		}
}
