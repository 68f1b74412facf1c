/*
 * Unity asset whose only state is a serialized list of CfgSingleEscort rows.
 */
using System.Collections.Generic;
using UnityEngine;
using Config;

namespace Config
{
	public class DataSingleEscortTbl : ScriptableObject
	{
		public List<CfgSingleEscort> data = new List<CfgSingleEscort>();
	}

}
