/*
 * Serializable record that pairs an integer career with a list of
 * RechargeConsumeActivityRewardGoods entries.
 */
using System;
using System.Collections.Generic;

namespace Config
{
	[Serializable]
	public class CareerRechargeConsumeActivityRewardGoods
	{
						public int career;
		public List<RechargeConsumeActivityRewardGoods> goods;
		}
}
