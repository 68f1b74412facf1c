using System;
using UnityEngine;
using Config;

namespace Config
{
	/// <summary>
	/// Per the field note, count plus value gives the actual amount.
	/// </summary>
	[Serializable]
	public class CountType 
	{
		/// <summary>
		/// 计数
		/// </summary>
		public string count;
		/// <summary>
		/// 对应值, 计数+对应值=实际值
		/// </summary>
		public int value;
	}
}
