using System;
using UnityEngine;
using Config;

namespace Config
{
	/// <summary>
	/// A goods entry and its drop chance.
	/// </summary>
	[Serializable]
	public class DungeonGoodsChance 
	{
		/// <summary>
		/// 道具id
		/// </summary>
		public DungeonTypeNum goods;
		/// <summary>
		/// 掉落概率
		/// </summary>
		public int chance;
	}
}
