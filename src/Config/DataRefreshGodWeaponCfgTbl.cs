/*
 * Unity asset whose only state is a serialized list of RefreshGodWeaponDataCfg rows.
 */
using System.Collections.Generic;
using UnityEngine;
using Config;

namespace Config
{
	public class DataRefreshGodWeaponCfgTbl : ScriptableObject
	{
		public List<RefreshGodWeaponDataCfg> data = new List<RefreshGodWeaponDataCfg>();
	}

}
