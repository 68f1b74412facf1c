/*
 * Rows pairing a purchase count with its DungeonBossPrice, which holds a currency type string and
 * an amount.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Config;

namespace Config
{
	[Serializable]
	public class DungeonBossBuy 
	{
		/// <summary>
		/// 购买次数
		/// </summary>
		public int count;
		/// <summary>
		/// 购买需要的价格
		/// </summary>
		public DungeonBossPrice price;
	}

	/// <summary>
	/// Asset table of these rows; its list starts empty, not null.
	/// </summary>
	public class DungeonBossBuyDataTbl : ScriptableObject
	{
		public List<DungeonBossBuy> data = new List<DungeonBossBuy>();
	}

}
