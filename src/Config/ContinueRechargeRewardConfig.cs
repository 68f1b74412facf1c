using System;
using System.Collections.Generic;
using UnityEngine;
using Config;

namespace Config
{
	/// <summary>
	/// One reward tier: rechargeMoney is the spend threshold and scale is a whole-number
	/// multiplier.
	/// </summary>
	[Serializable]
	public class ContinueRechargeRewardConfig 
	{
		/// <summary>
		/// id
		/// </summary>
		public int id;
		/// <summary>
		/// 充值奖励 消费金额
		/// </summary>
		public int rechargeMoney;
		/// <summary>
		/// 倍率
		/// </summary>
		public int scale;
		/// <summary>
		/// 描述
		/// </summary>
		public string desc;
	}

	/// <summary>
	/// Asset wrapper holding the reward tiers as a serialized list.
	/// </summary>
	public class ContinueRechargeRewardConfigTbl : ScriptableObject
	{
		/// <summary>
		/// Starts empty so lookups on a fresh asset find no rows instead of failing.
		/// </summary>
		public List<ContinueRechargeRewardConfig> data = new List<ContinueRechargeRewardConfig>();
	}

}
