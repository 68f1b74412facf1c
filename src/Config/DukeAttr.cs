using System;
using UnityEngine;
using Config;

namespace Config
{
	/// <summary>
	/// An attribute name paired with a flat value.
	/// </summary>
	[Serializable]
	public class DukeAttr 
	{
		/// <summary>
		/// 属性类型
		/// </summary>
		public string attr;
		/// <summary>
		/// 属性数值
		/// </summary>
		public int value;
	}
}
