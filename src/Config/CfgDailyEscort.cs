/*
 * Serializable record with level bounds, times, IdNum lists for refreshCost and escorts, MultiTime
 * entries with a multiRate, and two dialogue strings.
 */
using System;
using System.Collections.Generic;

namespace Config
{
	[Serializable]
	public class CfgDailyEscort
	{
						public int id;
		public int type;
		public int npc;
		public int minLv;
		public int maxLv;
		public int times;
		public List<IdNum> refreshCost;
		public List<IdNum> escorts;
		public List<MultiTime> multiTime;
		public int multiRate;
		public string getDialogue;
		public string arriveDialogue;
		}
}
