/*
 * Serializable grow-gift row giving an id, a type, text fields and a reward goods list.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Config
{
	[System.Serializable]
	public class CfgGrowGift
	{
		public int id;
		public int type;
		public string name;
		public string desc;
		public List<GrowGiftGoods> reward;
    }
}
