/*
 * Serializable reward record with eventType, targetNum and timeLimit integers, text fields and a
 * list of LoginActivityCareerRewardGoods.
 */
using System;
using System.Collections.Generic;

namespace Config
{
	[Serializable]
	public class CfgLoginActivityReward
	{
						public int id;
		public string name;
		public int timeLimit;
		public string desc;
		public string showDesc;
		public int eventType;
		public int targetNum;
		public List<LoginActivityCareerRewardGoods> rewardGoods;
		}
}
