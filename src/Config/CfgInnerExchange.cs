/*
 * Serializable record of a level, two experience integers and a CurTypeNum exchange cost.
 */
using System;

namespace Config
{
	[Serializable]
	public class CfgInnerExchange
	{
						public int level;
		public int innerExchangeExp;
		public CurTypeNum innerExchangeCost;
		public int innerExp;
		}
}
