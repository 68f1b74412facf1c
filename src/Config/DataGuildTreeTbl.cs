/*
 * Unity asset whose only state is a serialized list of GuildTreeCfg rows.
 */
using System.Collections.Generic;
using UnityEngine;
using Config;

namespace Config
{
	public class DataGuildTreeTbl : ScriptableObject
	{
		public List<GuildTreeCfg> data = new List<GuildTreeCfg>();
	}

}
