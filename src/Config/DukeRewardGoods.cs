/*
 * Serializable goods reward: an integer goods id, a count and a bind flag.
 */
using System;
using UnityEngine;
using Config;

namespace Config
{
	[Serializable]
	public class DukeRewardGoods 
	{
		public int goodsId;
		public int number;
		/// <summary>
		/// 0:绑定;1:非绑定
		/// </summary>
		public int bind;
	}
}
