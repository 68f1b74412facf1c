/*
 * Unity asset whose only state is a serialized list of ActiveGodWeaponDataCfg rows.
 */
using System.Collections.Generic;
using UnityEngine;
using Config;

namespace Config
{
	public class DataActiveGodWeaponCfgTbl : ScriptableObject
	{
		public List<ActiveGodWeaponDataCfg> data = new List<ActiveGodWeaponDataCfg>();
	}

}
