/*
 * Unity asset whose only state is a serialized list of GuildUplv rows.
 */
using System.Collections.Generic;
using UnityEngine;
using Config;

namespace Config
{
	public class DataGuildTbl : ScriptableObject
	{
		public List<GuildUplv> data = new List<GuildUplv>();
	}

}
