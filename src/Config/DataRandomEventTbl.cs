/*
 * Unity asset whose only state is a serialized list of RandomEventData rows.
 */
using System.Collections.Generic;
using UnityEngine;
using Config;

namespace Config
{
	public class DataRandomEventTbl : ScriptableObject
	{
		public List<RandomEventData> data = new List<RandomEventData>();
	}

}
