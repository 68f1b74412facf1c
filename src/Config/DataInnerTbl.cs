/*
 * Unity asset whose only state is a serialized list of CfgInner rows.
 */
using System.Collections.Generic;
using UnityEngine;
using Config;

namespace Config
{
	public class DataInnerTbl : ScriptableObject
	{
		public List<CfgInner> data = new List<CfgInner>();
	}

}
