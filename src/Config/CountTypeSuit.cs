using System;
using UnityEngine;
using Config;

namespace Config
{
	/// <summary>
	/// type is stored as a string code; value is the count that must be reached before it triggers.
	/// </summary>
	[Serializable]
	public class CountTypeSuit 
	{
		/// <summary>
		/// 类型: 8:装备打孔, 9:宝石镶嵌, 10:宝石升级, 30:装备强化.
		/// </summary>
		public string type;
		/// <summary>
		/// 计数. 类型数量达到这个值才触发
		/// </summary>
		public int value;
	}
}
