using System;
using System.Collections.Generic;
using UnityEngine;
using Config;

namespace Config
{
	/// <summary>
	/// The success ratio for one strengthen level and color, plus the materials needed and where to
	/// get them.
	/// </summary>
	[Serializable]
	public class DataStrengthenLvRatio 
	{
		/// <summary>
		/// 强化等级
		/// </summary>
		public int level;
		/// <summary>
		/// 颜色
		/// </summary>
		public int color;
		/// <summary>
		/// 几率
		/// </summary>
		public int ratio;
		/// <summary>
		/// 材料，跳转
		/// </summary>
		public List<StrengGoods> goods;
		/// <summary>
		/// 奖励来源描述
		/// </summary>
		public List<StrengDescType> goodsDesc;
	}

	/// <summary>
	/// Asset wrapper for the strengthen ratio rows.
	/// </summary>
	public class DataStrengthenLvRatioTbl : ScriptableObject
	{
		/// <summary>
		/// Empty by default so a level with no row is simply not found.
		/// </summary>
		public List<DataStrengthenLvRatio> data = new List<DataStrengthenLvRatio>();
	}

}
