using System;
using UnityEngine;
using Config;

namespace Config
{
	/// <summary>
	/// Same as DonateGoods but without a bind flag.
	/// </summary>
	[Serializable]
	public class DonateGoods2 
	{
		/// <summary>
		/// 道具Id
		/// </summary>
		public int goodsId;
		/// <summary>
		/// 道具数量
		/// </summary>
		public int number;
	}
}
