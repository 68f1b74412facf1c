/*
 * Medal upgrade row giving an upLv, lists of goods and currency costs, and an integer nextId.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Config
{
	[System.Serializable]
	public class CfgMedalUpgrade
	{
		public int id;
		public string name;
		public int upLv;
		public List<UpGoods>  upGoods;
		public List<UpCurrency>  upCurrency;
		public int nextId;
	}
}
