using System;
using UnityEngine;
using Config;

namespace Config
{
	/// <summary>
	/// percentage is a chance value stored as an int.
	/// </summary>
	[Serializable]
	public class CurrencyData 
	{
		/// <summary>
		/// 货币类型
		/// </summary>
		public string currency;
		/// <summary>
		/// 数值
		/// </summary>
		public int number;
		/// <summary>
		/// 概率
		/// </summary>
		public int percentage;
	}
}
