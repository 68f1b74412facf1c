/*
 * Unity asset whose only state is a serialized list of CfgCollectRefresh rows.
 */
using System.Collections.Generic;
using UnityEngine;
using Config;

namespace Config
{
	public class DataSceneCollectRefreshTbl : ScriptableObject
	{
		public List<CfgCollectRefresh> data = new List<CfgCollectRefresh>();
	}

}
