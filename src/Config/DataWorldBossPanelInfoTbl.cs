/*
 * Unity asset whose only state is a serialized list of CfgWorldBossPanelInfo rows.
 */
using System.Collections.Generic;
using UnityEngine;
using Config;

namespace Config
{
	public class DataWorldBossPanelInfoTbl : ScriptableObject
	{
		public List<CfgWorldBossPanelInfo> data = new List<CfgWorldBossPanelInfo>();
	}

}
