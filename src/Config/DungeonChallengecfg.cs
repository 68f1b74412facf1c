using System;
using System.Collections.Generic;
using UnityEngine;
using Config;

namespace Config
{
	/// <summary>
	/// One challenge dungeon entry; it unlocks at limitLevel and jumps via pathUrl.
	/// </summary>
	[Serializable]
	public class DungeonChallengecfg 
	{
		/// <summary>
		/// 序号
		/// </summary>
		public int id;
		/// <summary>
		/// 副本类型
		/// </summary>
		public string funcName;
		/// <summary>
		/// 副本ID
		/// </summary>
		public int funcId;
		/// <summary>
		/// 需要等级
		/// </summary>
		public int limitLevel;
		/// <summary>
		/// 等级规则描述
		/// </summary>
		public string limitDesc;
		/// <summary>
		/// 副本规则描述
		/// </summary>
		public string desc;
		/// <summary>
		/// 当前副本奖励
		/// </summary>
		public List<DungeonReward> rewards;
		/// <summary>
		/// 上层面板背景图
		/// </summary>
		public string res1;
		/// <summary>
		/// 滚动条图片
		/// </summary>
		public string res2;
		/// <summary>
		/// 跳转参数
		/// </summary>
		public PathAddress pathUrl;
	}

	/// <summary>
	/// Asset wrapper for challenge dungeon rows.
	/// </summary>
	public class DungeonChallengecfgTbl : ScriptableObject
	{
		public List<DungeonChallengecfg> data = new List<DungeonChallengecfg>();
	}

}
