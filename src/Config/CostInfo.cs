using System;
using UnityEngine;
using Config;

namespace Config
{
	/// <summary>
	/// The meaning of costParam depends on costType: a currency type when it is 1, an item id when
	/// it is 2.
	/// </summary>
	[Serializable]
	public class CostInfo 
	{
		/// <summary>
		/// 消耗类型(1:货币消耗：货币类型配置;2:物品:物品id)
		/// </summary>
		public int costType;
		/// <summary>
		/// 消耗参数
		/// </summary>
		public int costParam;
	}
}
