/*
 * Serializable record with a single NumNumNum reward and integer fields, including weight,
 * minTimes, quality, material and point.
 */
using System;

namespace Config
{
	[Serializable]
	public class CfgOneArmBandit
	{
						public int id;
		public string name;
		public string icon;
		public string picture;
		public NumNumNum reward;
		public int rewardType;
		public int time;
		public int weight;
		public int minTimes;
		public int quality;
		public int material;
		public int point;
	}
}
