/*
 * Unity asset whose only state is a serialized list of GuildTreeLevelCfg rows.
 */
using System.Collections.Generic;
using UnityEngine;
using Config;

namespace Config
{
	public class DataGuildTreeLevelTbl : ScriptableObject
	{
		public List<GuildTreeLevelCfg> data = new List<GuildTreeLevelCfg>();
	}

}
