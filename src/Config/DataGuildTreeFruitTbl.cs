/*
 * Unity asset whose only state is a serialized list of GuildTreeFruitCfg rows.
 */
using System.Collections.Generic;
using UnityEngine;
using Config;

namespace Config
{
	public class DataGuildTreeFruitTbl : ScriptableObject
	{
		public List<GuildTreeFruitCfg> data = new List<GuildTreeFruitCfg>();
	}

}
