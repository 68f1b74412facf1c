/*
 * Unity asset whose only state is a serialized string list, empty by default.
 */
using System.Collections.Generic;
using UnityEngine;
using Config;

namespace Config
{
	public class DataGoldenGetDescTbl : ScriptableObject
	{
		public List<string> data = new List<string>();
	}

}
