/*
 * Serializable record made of two integers, an id and a cost.
 */
using System;

namespace Config
{
	[Serializable]
	public class CfgActivityFundBuy
	{
						public int id;
		public int cost;
		}
}
