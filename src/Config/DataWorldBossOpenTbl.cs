/*
 * Unity asset whose only state is a serialized list of CfgWorldBossOpen rows.
 */
using System.Collections.Generic;
using UnityEngine;
using Config;

namespace Config
{
	public class DataWorldBossOpenTbl : ScriptableObject
	{
		public List<CfgWorldBossOpen> data = new List<CfgWorldBossOpen>();
	}

}
