/*
 * Unity asset whose only state is a serialized list of CfgLoginActivityData rows.
 */
using System.Collections.Generic;
using UnityEngine;
using Config;

namespace Config
{
	public class DataLoginActivityTbl : ScriptableObject
	{
		public List<CfgLoginActivityData> data = new List<CfgLoginActivityData>();
	}

}
