using System;
using System.Collections.Generic;
using UnityEngine;
using Config;

namespace Config
{
	/// <summary>
	/// Costs come in pairs: a bound-gold price and a gold price for each action.
	/// </summary>
	[Serializable]
	public class DailyTaskDataCfg 
	{
		/// <summary>
		/// 刷新订单绑金
		/// </summary>
		public int refreshBindGold;
		/// <summary>
		/// 刷新订单公钻
		/// </summary>
		public int refreshGold;
		/// <summary>
		/// 刷新星级订单绑金
		/// </summary>
		public int refreshStarBindGold;
		/// <summary>
		/// 刷新星级订单公钻
		/// </summary>
		public int refreshStarGold;
		/// <summary>
		/// 完成绑金
		/// </summary>
		public int finishBindGold;
		/// <summary>
		/// 完成公钻
		/// </summary>
		public int finishGold;
		/// <summary>
		/// 一键完成绑金
		/// </summary>
		public int oneKeyBindGold;
		/// <summary>
		/// 一键完成公钻
		/// </summary>
		public int oneKeyGold;
		/// <summary>
		/// 一键完成绑金星级
		/// </summary>
		public int oneKeyBindGoldStar;
		/// <summary>
		/// 一键完成公钻星级
		/// </summary>
		public int oneKeyGoldStar;
		/// <summary>
		/// 一键完成星级所需时间元表
		/// </summary>
		public List<TypeNum> oneKeyReward;
	}
}
