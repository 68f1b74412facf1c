/*
 * Unity asset whose only state is a serialized list of CfgPlayerCardCost rows.
 */
using System.Collections.Generic;
using UnityEngine;
using Config;

namespace Config
{
	public class DataPlayerCardCostTbl : ScriptableObject
	{
		public List<CfgPlayerCardCost> data = new List<CfgPlayerCardCost>();
	}

}
