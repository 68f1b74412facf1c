/*
 * Guild dungeon rows, each linking an id and a dungeon id to a list of awards.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Config;

namespace Config
{
	/// <summary>
	/// Each DungeonGuildAward in the reward list pairs a progress value with a DungeonTypeNum item,
	/// so one row can hold several progress-gated awards.
	/// </summary>
	[Serializable]
	public class DungeonGuildGuild 
	{
		/// <summary>
		/// 序号
		/// </summary>
		public int id;
		/// <summary>
		/// 副本的填写哪个ID对应副本，子副本才有这个概念
		/// </summary>
		public int dungeonId;
		/// <summary>
		/// 副本奖励
		/// </summary>
		public List<DungeonGuildAward> reward;
	}

	public class DungeonGuildGuildDataTbl : ScriptableObject
	{
		public List<DungeonGuildGuild> data = new List<DungeonGuildGuild>();
	}

}
