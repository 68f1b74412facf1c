using System;
using UnityEngine;
using Config;

namespace Config
{
	/// <summary>
	/// A currency type code paired with the amount required.
	/// </summary>
	[Serializable]
	public class CurNum 
	{
		/// <summary>
		/// 货币类型
		/// </summary>
		public string type;
		/// <summary>
		/// 需要的货币数量
		/// </summary>
		public int num;
	}
}
