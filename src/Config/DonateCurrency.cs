using System;
using UnityEngine;
using Config;

namespace Config
{
	/// <summary>
	/// currency is a string code, even though the note describes numeric values.
	/// </summary>
	[Serializable]
	public class DonateCurrency 
	{
		/// <summary>
		/// 货币类型，0-元宝，1-金币
		/// </summary>
		public string currency;
		/// <summary>
		/// 货币数量
		/// </summary>
		public int value;
	}
}
