using System;
using UnityEngine;
using Config;

namespace Config
{
	/// <summary>
	/// A currency type name paired with an amount.
	/// </summary>
	[Serializable]
	public class Currency 
	{
		/// <summary>
		/// 货币类型名称
		/// </summary>
		public string type;
		/// <summary>
		/// 货币数量
		/// </summary>
		public int value;
	}
}
