/*
 * Serializable group-buy row giving a day, old and current PeopleBuyPrice, a goods list and an
 * exchangeId.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Config
{
	[System.Serializable]
	public class CfgPeopleBuy
	{
		public int id;
		public int day;
		public string name;
		public PeopleBuyPrice oldPrice;
		public PeopleBuyPrice price;
		public List<PeopleBuyGoods> goods;
		public int exchangeId;
	}
}
