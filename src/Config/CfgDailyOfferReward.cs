/*
 * Serializable record made of integer color and rate values plus a res string.
 */
using System;

namespace Config
{
	[Serializable]
	public class CfgDailyOfferReward
	{
						public int color;
		public int rate;
		public string res;
		}
}
