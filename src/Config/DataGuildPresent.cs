using System;
using System.Collections.Generic;
using UnityEngine;
using Config;

namespace Config
{
	/// <summary>
	/// A single settings row for guild worship and contribution; most values come in pairs, one for
	/// each of the two halls (out and com).
	/// </summary>
	[Serializable]
	public class DataGuildPresent 
	{
		/// <summary>
		/// 大厅需要需要多少文字
		/// </summary>
		public int num;
		/// <summary>
		/// 无敌星光大厅按钮等级现实
		/// </summary>
		public int outGiftLv;
		/// <summary>
		/// 公会宴会大厅按钮等级现实
		/// </summary>
		public int comGiftLv;
		/// <summary>
		/// 无敌星光大厅每周最大膜拜绑金
		/// </summary>
		public int outWeekNum;
		/// <summary>
		/// 公会宴会大厅每周最大膜拜绑金
		/// </summary>
		public int comWeekNum;
		/// <summary>
		/// 无敌星光膜拜获得绑金
		/// </summary>
		public Rewards outCoinRew;
		/// <summary>
		/// 公会宴会膜拜获得绑金
		/// </summary>
		public Rewards comCoinRew;
		/// <summary>
		/// 膜拜公会会长花费绑金
		/// </summary>
		public int coinCost;
		/// <summary>
		/// 无敌星光贡献会长获得钻石
		/// </summary>
		public Rewards outGoldRew;
		/// <summary>
		/// 公会宴会贡献会长获得钻石
		/// </summary>
		public Rewards comGoldRew;
		/// <summary>
		/// 贡献会长会消耗钻石
		/// </summary>
		public int goldCost;
		/// <summary>
		/// ---贡献无敌星光打点( 对应副友的公会等级)
		/// </summary>
		public List<Rewards> outGoldRewEx;
		/// <summary>
		/// ---贡献公会宴会打点
		/// </summary>
		public List<Rewards> comGoldRewEx;
		/// <summary>
		/// 每天上限, 此值已废弃
		/// </summary>
		public int rewDayEx;
		/// <summary>
		/// 会长等级上限
		/// </summary>
		public int rewLvEx;
		/// <summary>
		/// 说明
		/// </summary>
		public string print;
	}

	/// <summary>
	/// Asset wrapper for the guild present settings.
	/// </summary>
	public class DataGuildPresentTbl : ScriptableObject
	{
		/// <summary>
		/// Expected to hold settings rows; empty by default.
		/// </summary>
		public List<DataGuildPresent> data = new List<DataGuildPresent>();
	}

}
