using System;
using System.Collections.Generic;
using UnityEngine;
using Config;

namespace Config
{
	/// <summary>
	/// Attributes added for one career.
	/// </summary>
	[Serializable]
	public class DukeAttrType 
	{
		/// <summary>
		/// 职业
		/// </summary>
		public int career;
		/// <summary>
		/// 增加的属性
		/// </summary>
		public List<DukeAttr> addAttr;
	}
}
