/*
 * Unity asset whose only state is a serialized list of GuildTreeFruitNumMaxCfg rows.
 */
using System.Collections.Generic;
using UnityEngine;
using Config;

namespace Config
{
	public class DataGuildTreeFruitNumMaxTbl : ScriptableObject
	{
		public List<GuildTreeFruitNumMaxCfg> data = new List<GuildTreeFruitNumMaxCfg>();
	}

}
