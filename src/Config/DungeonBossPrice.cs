using System;
using UnityEngine;
using Config;

namespace Config
{
	/// <summary>
	/// A currency type paired with an amount.
	/// </summary>
	[Serializable]
	public class DungeonBossPrice 
	{
		/// <summary>
		/// 货币类型
		/// </summary>
		public string type;
		/// <summary>
		/// 货币数量
		/// </summary>
		public int num;
	}
}
