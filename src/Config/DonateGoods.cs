using System;
using UnityEngine;
using Config;

namespace Config
{
	/// <summary>
	/// Per the note, bind 0 means bound and 1 means unbound.
	/// </summary>
	[Serializable]
	public class DonateGoods 
	{
		/// <summary>
		/// 道具Id
		/// </summary>
		public int goodsId;
		/// <summary>
		/// 道具数量
		/// </summary>
		public int number;
		/// <summary>
		/// 是否绑定，0-绑定，1-不绑定
		/// </summary>
		public int bind;
	}
}
