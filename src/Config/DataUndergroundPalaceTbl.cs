/*
 * Unity asset whose only state is a serialized list of CfgUndergroundPalace rows.
 */
using System.Collections.Generic;
using UnityEngine;
using Config;

namespace Config
{
	public class DataUndergroundPalaceTbl : ScriptableObject
	{
		public List<CfgUndergroundPalace> data = new List<CfgUndergroundPalace>();
	}

}
