/*
 * Unity asset whose only state is a serialized list of CfgGrowFund rows.
 */
using System.Collections.Generic;
using UnityEngine;
using Config;

namespace Config
{
	public class DataGrowFundTbl : ScriptableObject
	{
		public List<CfgGrowFund> data = new List<CfgGrowFund>();
	}

}
