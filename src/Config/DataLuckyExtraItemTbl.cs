/*
 * Unity asset whose only state is a serialized list of LuckyExtra rows.
 */
using System.Collections.Generic;
using UnityEngine;
using Config;

namespace Config
{
	public class DataLuckyExtraItemTbl : ScriptableObject
	{
		public List<LuckyExtra> data = new List<LuckyExtra>();
	}

}
