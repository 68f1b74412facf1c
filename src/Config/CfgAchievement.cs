/*
 * Serializable achievement record with no behaviour of its own. It holds integer keys, name and
 * desc strings, three condition integers, currency and goods reward lists, an integer rewardTitle
 * and one NewAttrAddPer value.
 */
using System;
using System.Collections.Generic;

namespace Config
{
	[Serializable]
	public class CfgAchievement
	{
						public int id;
		public string name;
		public int type;
		public int subType;
		public int career;
		public string desc;
		public int conditionKey;
		public int condition1;
		public int condition2;
		public List<AchievementRewardCurrency> rewardCurrency;
		public List<AchievementRewardGoods> rewardGoods;
		public int rewardTitle;
		public NewAttrAddPer attrs;
		public string icon;
		}
}
