/*
 * Unity asset whose only state is a serialized list of CfgReplace rows.
 */
using System.Collections.Generic;
using UnityEngine;
using Config;

namespace Config
{
	public class DataReplaceTbl : ScriptableObject
	{
		public List<CfgReplace> data = new List<CfgReplace>();
	}

}
