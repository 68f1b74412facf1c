/*
 * Unity asset whose only state is a serialized list of GodEquipData rows.
 */
using System.Collections.Generic;
using UnityEngine;
using Config;

namespace Config
{
	public class DataGodEquipTbl : ScriptableObject
	{
		public List<GodEquipData> data = new List<GodEquipData>();
	}

}
