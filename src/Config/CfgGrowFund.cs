/*
 * Serializable record built only from integer and string fields. The direction and total values
 * each sit beside a description string and a value-type string.
 */
using System;

namespace Config
{
	[Serializable]
	public class CfgGrowFund
	{
						public int id;
		public string name;
		public int type;
		public string desc;
		public int cost;
		public int level;
		public int buyType;
		public string buyDesc;
		public string directionDesc;
		public string directionValueType;
		public int directionValue;
		public string totalDesc;
		public int totalValue;
		public string totalValueType;
		public string proId;
		}
}
