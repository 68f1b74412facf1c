using System;
using UnityEngine;
using Config;

namespace Config
{
	/// <summary>
	/// Display strings for one stage; id holds the stage number, not a table key.
	/// </summary>
	[Serializable]
	public class DescType 
	{
		public string str1;
		public string str2;
		public string str3;
		public string operdesc;
		/// <summary>
		/// 图标
		/// </summary>
		public string icon;
		/// <summary>
		/// 阶数
		/// </summary>
		public int id;
	}
}
