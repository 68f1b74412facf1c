/*
 * Unity asset whose only state is a serialized list of CfgOneArmBandit rows.
 */
using System.Collections.Generic;
using UnityEngine;
using Config;

namespace Config
{
	public class DataOneArmBanditTbl : ScriptableObject
	{
		public List<CfgOneArmBandit> data = new List<CfgOneArmBandit>();
	}

}
