/*
 * Unity asset whose only state is a serialized list of CfgExhangePeopleBuy rows.
 */
using System.Collections.Generic;
using UnityEngine;
using Config;

namespace Config
{
	public class DataExhangePeopleBuyTbl : ScriptableObject
	{
		public List<CfgExhangePeopleBuy> data = new List<CfgExhangePeopleBuy>();
	}

}
