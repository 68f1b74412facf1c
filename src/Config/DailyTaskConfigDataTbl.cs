/*
 * Unity asset whose only state is a serialized list of DailyTaskConfigData rows.
 */
using System.Collections.Generic;
using UnityEngine;
using Config;

namespace Config
{
	public class DailyTaskConfigDataTbl : ScriptableObject
	{
		public List<DailyTaskConfigData> data = new List<DailyTaskConfigData>();
	}

}
