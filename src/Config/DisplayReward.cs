using System;
using UnityEngine;
using Config;

namespace Config
{
	/// <summary>
	/// A reward shown to one career; its goods id is resolved through the goods table.
	/// </summary>
	[Serializable]
	public class DisplayReward 
	{
		/// <summary>
		/// 职业
		/// </summary>
		public int career;
		/// <summary>
		/// 通过表Goods.cs来获取道具信息
		/// </summary>
		public int rewardGoodsId;
	}
}
