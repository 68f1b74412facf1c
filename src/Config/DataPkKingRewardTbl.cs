/*
 * Unity asset whose only state is a serialized list of CfgPkKingReward rows.
 */
using System.Collections.Generic;
using UnityEngine;
using Config;

namespace Config
{
	public class DataPkKingRewardTbl : ScriptableObject
	{
		public List<CfgPkKingReward> data = new List<CfgPkKingReward>();
	}

}
