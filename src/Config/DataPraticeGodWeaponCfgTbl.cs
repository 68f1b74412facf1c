/*
 * Unity asset whose only state is a serialized list of PraticeGodWeaponDataCfg rows.
 */
using System.Collections.Generic;
using UnityEngine;
using Config;

namespace Config
{
	public class DataPraticeGodWeaponCfgTbl : ScriptableObject
	{
		public List<PraticeGodWeaponDataCfg> data = new List<PraticeGodWeaponDataCfg>();
	}

}
