using System;
using System.Collections.Generic;
using UnityEngine;
using Config;

namespace Config
{
	/// <summary>
	/// Items in specialReward are shown ahead of the ones in normalGoodsIds.
	/// </summary>
	[Serializable]
	public class DungeonDisplayReward 
	{
		/// <summary>
		/// 普通道具显示
		/// </summary>
		public List<int> normalGoodsIds;
		/// <summary>
		/// 优先道具显示
		/// </summary>
		public List<DisplayReward> specialReward;
	}
}
