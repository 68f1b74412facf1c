/*
 * Unity asset whose only state is a serialized list of DungeonTemplate rows.
 */
using System.Collections.Generic;
using UnityEngine;
using Config;

namespace Config
{
	public class DungeonTbl : ScriptableObject
	{
		public List<DungeonTemplate> data = new List<DungeonTemplate>();
	}

}
