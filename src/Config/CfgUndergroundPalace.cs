/*
 * Serializable record with level and innerLevel integers, a list of UndergroundCost entries, a
 * timeDay value, and text and icon strings.
 */
using System;
using System.Collections.Generic;

namespace Config
{
	[Serializable]
	public class CfgUndergroundPalace
	{
						public int id;
		public string name;
		public int scene;
		public string desc;
		public string icon;
		public string descReward;
		public int level;
		public int innerLevel;
		public List<UndergroundCost> cost;
		public int timeDay;
		}
}
