using System;
using UnityEngine;
using Config;

namespace Config
{
	/// <summary>
	/// attrModule values 1, 2 and 4 are powers of two, so the modules can be combined as flags.
	/// </summary>
	[Serializable]
	public class DukePerAttr 
	{
		/// <summary>
		/// 属性大模块类型(1:基础属性;2:攻击属性;4:防御属性)
		/// </summary>
		public int attrModule;
		/// <summary>
		/// 主题属性类型
		/// </summary>
		public string attr;
		/// <summary>
		/// 属性数值
		/// </summary>
		public int value;
	}
}
