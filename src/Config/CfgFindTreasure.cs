/*
 * Serializable record with level bounds and times, a single TypeNum cost, and lists for
 * doubleCost, rewardShow and treasures.
 */
using System;
using System.Collections.Generic;

namespace Config
{
	[Serializable]
	public class CfgFindTreasure
	{
						public int minLv;
		public int maxLv;
		public int times;
		public TypeNum cost;
		public List<TreasureCurrency> doubleCost;
		public List<TypeNum> rewardShow;
		public List<TypeNum> treasures;
		}
}
