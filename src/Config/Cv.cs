using System;
using UnityEngine;
using Config;

namespace Config
{
	/// <summary>
	/// c is the type and v is the value, per the field notes.
	/// </summary>
	[Serializable]
	public class Cv 
	{
		/// <summary>
		/// 类型
		/// </summary>
		public string c;
		/// <summary>
		/// 数值
		/// </summary>
		public int v;
	}
}
