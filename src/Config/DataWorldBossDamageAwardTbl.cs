/*
 * Unity asset whose only state is a serialized list of CfgWorldBossDamageAward rows.
 */
using System.Collections.Generic;
using UnityEngine;
using Config;

namespace Config
{
	public class DataWorldBossDamageAwardTbl : ScriptableObject
	{
		public List<CfgWorldBossDamageAward> data = new List<CfgWorldBossDamageAward>();
	}

}
