using System;
using UnityEngine;
using Config;

namespace Config
{
	/// <summary>
	/// A currency code paired with the quantity bought.
	/// </summary>
	[Serializable]
	public class CurTypeNum 
	{
		/// <summary>
		/// 货币类型
		/// </summary>
		public string cur;
		/// <summary>
		/// 购买的数量
		/// </summary>
		public int num;
	}
}
