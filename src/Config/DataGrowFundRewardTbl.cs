/*
 * Unity asset whose only state is a serialized list of CfgGrowFundReward rows.
 */
using System.Collections.Generic;
using UnityEngine;
using Config;

namespace Config
{
	public class DataGrowFundRewardTbl : ScriptableObject
	{
		public List<CfgGrowFundReward> data = new List<CfgGrowFundReward>();
	}

}
