/*
 * Unity asset whose only state is a serialized list of CfgTreasure rows.
 */
using System.Collections.Generic;
using UnityEngine;
using Config;

namespace Config
{
	public class DataTreasureTbl : ScriptableObject
	{
		public List<CfgTreasure> data = new List<CfgTreasure>();
	}

}
