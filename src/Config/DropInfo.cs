using System;
using UnityEngine;
using Config;

namespace Config
{
	/// <summary>
	/// One drop entry; percentage is its chance, stored as an int.
	/// </summary>
	[Serializable]
	public class DropInfo 
	{
		/// <summary>
		/// 奖励Id 
		/// </summary>
		public int itemId;
		/// <summary>
		/// 奖励数量
		/// </summary>
		public int num;
		/// <summary>
		/// 绑定类型
		/// </summary>
		public int goodBindType;
		/// <summary>
		/// 百分比 概率
		/// </summary>
		public int percentage;
	}
}
