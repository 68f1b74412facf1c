/*
 * Unity asset whose only state is a serialized list of CfgLoginSeven rows.
 */
using System.Collections.Generic;
using UnityEngine;
using Config;

namespace Config
{
	public class DataLoginSevenTbl : ScriptableObject
	{
		public List<CfgLoginSeven> data = new List<CfgLoginSeven>();
	}

}
