/*
 * Serializable record that pairs an integer career with a list of GoodsWeight entries.
 */
using System;
using System.Collections.Generic;

namespace Config
{
	[Serializable]
	public class CareerReward
	{
						public int career;
		public List<GoodsWeight> goodsWeight;
		}
}
