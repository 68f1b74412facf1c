/*
 * Serializable activity record with an order and a name, lists of TimeConfig and FunExString
 * entries, a resource id string and an integer display.
 */
using System;
using System.Collections.Generic;

namespace Config
{
	[Serializable]
	public class CfgDailyActivity
	{
						public int activity;
		public int order;
		public string name;
		public List<TimeConfig> time;
		public List<FunExString> frontData;
		public string frontDesc;
		public string resId;
		public int display;
		}
}
