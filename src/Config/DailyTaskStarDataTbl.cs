/*
 * Unity asset whose only state is a serialized integer list, empty by default.
 */
using System.Collections.Generic;
using UnityEngine;
using Config;

namespace Config
{
	public class DailyTaskStarDataTbl : ScriptableObject
	{
		public List<int> data = new List<int>();
	}

}
