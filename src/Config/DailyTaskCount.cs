/*
 * Daily task count rows, each a count index with a currency name and cost value, kept in an asset
 * table.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Config;

namespace Config
{
	[Serializable]
	public class DailyTaskCount 
	{
		public int whichCount;
		public string costCurrency;
		public int costValue;
	}

	public class DailyTaskCountDataTbl : ScriptableObject
	{
		public List<DailyTaskCount> data = new List<DailyTaskCount>();
	}

}
