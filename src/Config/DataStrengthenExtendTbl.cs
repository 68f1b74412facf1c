/*
 * Unity asset whose only state is a serialized list of CfgStrengthenExtend rows.
 */
using System.Collections.Generic;
using UnityEngine;
using Config;

namespace Config
{
	public class DataStrengthenExtendTbl : ScriptableObject
	{
		public List<CfgStrengthenExtend> data = new List<CfgStrengthenExtend>();
	}

}
