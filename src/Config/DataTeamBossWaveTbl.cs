/*
 * Unity asset whose only state is a serialized list of CfgTeamBossWave rows.
 */
using System.Collections.Generic;
using UnityEngine;
using Config;

namespace Config
{
	public class DataTeamBossWaveTbl : ScriptableObject
	{
		public List<CfgTeamBossWave> data = new List<CfgTeamBossWave>();
	}

}
