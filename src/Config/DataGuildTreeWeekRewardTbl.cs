/*
 * Unity asset whose only state is a serialized list of GuildTreeWeekRewardCfg rows.
 */
using System.Collections.Generic;
using UnityEngine;
using Config;

namespace Config
{
	public class DataGuildTreeWeekRewardTbl : ScriptableObject
	{
		public List<GuildTreeWeekRewardCfg> data = new List<GuildTreeWeekRewardCfg>();
	}

}
