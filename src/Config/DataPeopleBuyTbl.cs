/*
 * Unity asset whose only state is a serialized list of CfgPeopleBuy rows.
 */
using System.Collections.Generic;
using UnityEngine;
using Config;

namespace Config
{
	public class DataPeopleBuyTbl : ScriptableObject
	{
		public List<CfgPeopleBuy> data = new List<CfgPeopleBuy>();
	}

}
