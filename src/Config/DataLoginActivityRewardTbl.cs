/*
 * Unity asset whose only state is a serialized list of CfgLoginActivityReward rows.
 */
using System.Collections.Generic;
using UnityEngine;
using Config;

namespace Config
{
	public class DataLoginActivityRewardTbl : ScriptableObject
	{
		public List<CfgLoginActivityReward> data = new List<CfgLoginActivityReward>();
	}

}
