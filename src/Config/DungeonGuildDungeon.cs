using System;
using System.Collections.Generic;
using UnityEngine;
using Config;

namespace Config
{
	/// <summary>
	/// One guild dungeon wave; process marks where the progress bar for this wave ends.
	/// </summary>
	[Serializable]
	public class DungeonGuildDungeon 
	{
		/// <summary>
		/// 序号
		/// </summary>
		public int id;
		/// <summary>
		/// 公会波数
		/// </summary>
		public int wave;
		/// <summary>
		/// 进度条结束点
		/// </summary>
		public int process;
		/// <summary>
		/// 奖励
		/// </summary>
		public DungeonTypeNum reward;
		/// <summary>
		/// 当前它的攻击力必须多少
		/// </summary>
		public int bossStr;
		/// <summary>
		/// 宝箱出现必须需要怪物的等级
		/// </summary>
		public string boxStr;
		/// <summary>
		/// 怪物缩放倍速
		/// </summary>
		public int bossScale;
	}

	/// <summary>
	/// Asset wrapper for guild dungeon waves.
	/// </summary>
	public class DungeonGuildDungeonDataTbl : ScriptableObject
	{
		public List<DungeonGuildDungeon> data = new List<DungeonGuildDungeon>();
	}

}
