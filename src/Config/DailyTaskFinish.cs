/*
 * Daily task finish rows, each holding a vip value, a currency name and cost value, and a reward
 * index, kept in an asset table.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Config;

namespace Config
{
	[Serializable]
	public class DailyTaskFinish 
	{
		public int vip;
		public string costCurrency;
		public int costValue;
		public int whichReward;
	}

	public class DailyTaskFinishTbl : ScriptableObject
	{
		public List<DailyTaskFinish> data = new List<DailyTaskFinish>();
	}

}
