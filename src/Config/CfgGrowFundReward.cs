/*
 * Serializable record that points to a fund through fundId and carries GrowFundCond conditions and
 * a TypeNumIsbind reward list.
 */
using System;
using System.Collections.Generic;

namespace Config
{
	[Serializable]
	public class CfgGrowFundReward
	{
						public int id;
		public int fundId;
		public string desc;
		public List<GrowFundCond> conds;
		public List<TypeNumIsbind> reward;
		}
}
