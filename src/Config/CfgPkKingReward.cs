/*
 * Serializable record that holds min and max integers and a desc string, with a list of
 * TypeNumIsbind rewards.
 */
using System;
using System.Collections.Generic;

namespace Config
{
	[Serializable]
	public class CfgPkKingReward
	{
						public int id;
		public string desc;
		public int min;
		public int max;
		public List<TypeNumIsbind> reward;

	}
}
