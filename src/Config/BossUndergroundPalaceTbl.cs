/*
 * Unity ScriptableObject asset whose only serialized data is a public list of CfgUndergroundPalace
 * records.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Config
{
	public class BossUndergroundPalaceTbl : ScriptableObject
	{
		public List<CfgUndergroundPalace> data;
	}
}
