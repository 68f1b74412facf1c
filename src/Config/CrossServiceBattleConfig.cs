using System;
using System.Collections.Generic;
using UnityEngine;
using Config;

namespace Config
{
	/// <summary>
	/// One cross-server battlefield; battleType selects which client panel logic handles it.
	/// </summary>
	[Serializable]
	public class CrossServiceBattleConfig 
	{
		/// <summary>
		/// id
		/// </summary>
		public int id;
		/// <summary>
		/// 对应客户端panel逻辑
		/// </summary>
		public int battleType;
		/// <summary>
		/// 战场说明
		/// </summary>
		public string battleDes;
		/// <summary>
		/// 战场id
		/// </summary>
		public int senceId;
		/// <summary>
		/// 战场名称
		/// </summary>
		public string battleName;
		/// <summary>
		/// 哪些天开在[1,7]范围内
		/// </summary>
		public List<int> date;
		/// <summary>
		/// 时间段
		/// </summary>
		public List<OpenTimeInteval> time;
		/// <summary>
		/// 最高积分
		/// </summary>
		public int topHonourValue;
		/// <summary>
		/// 需要等级
		/// </summary>
		public LevelNeed needLv;
		/// <summary>
		/// 等级描述
		/// </summary>
		public string needDes;
		/// <summary>
		/// 战场最大参与人数
		/// </summary>
		public int maxPeople;
		/// <summary>
		/// 战场默认最多鲜花数量
		/// </summary>
		public int defaultBattleNum;
		/// <summary>
		/// 战场增加的最大buff次数
		/// </summary>
		public int maxBattleNum;
		/// <summary>
		/// 战场增加buffid
		/// </summary>
		public int buffId;
		/// <summary>
		/// 排行榜跳转 界面icon
		/// </summary>
		public string ico;
		/// <summary>
		/// 规则
		/// </summary>
		public List<string> rules;
		/// <summary>
		/// 采矿战场每次采矿次数
		/// </summary>
		public int mineHandNum;
		/// <summary>
		/// 采矿战场每个人最高采矿挖矿次数
		/// </summary>
		public int mineHandMaxTimes;
		/// <summary>
		/// 采矿战场携带上线
		/// </summary>
		public int mineCarryLimit;
		/// <summary>
		/// 采矿挖矿获得积分
		/// </summary>
		public int mineHandPoint;
		/// <summary>
		/// 采矿战场玩家打死玩家荣誉值
		/// </summary>
		public int mineHandPkHonor;
		/// <summary>
		/// 死亡损失金额
		/// </summary>
		public MinMax mineDieLost;
	}

	/// <summary>
	/// Asset wrapper for battlefield rows.
	/// </summary>
	public class CrossServiceBattleConfigTbl : ScriptableObject
	{
		/// <summary>
		/// Empty by default so a table with no battlefields iterates safely.
		/// </summary>
		public List<CrossServiceBattleConfig> data = new List<CrossServiceBattleConfig>();
	}

}
