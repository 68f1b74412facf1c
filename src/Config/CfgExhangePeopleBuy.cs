/*
 * Serializable exchange row giving an id, a name, a fen number and a goods list.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Config
{
	[System.Serializable]
	public class CfgExhangePeopleBuy
	{
		public int id;
		public string name;
		public int fen;
		public List<ExhangePeopleBuyGoods> goods;
    }
}
