using System;
using UnityEngine;
using Config;

namespace Config
{
	/// <summary>
	/// currency is a numeric code held as a string; see the note for the mapping.
	/// </summary>
	[Serializable]
	public class DukeRewardCurrency 
	{
		/// <summary>
		/// true:1:元宝;2:绑元宝;4:灵气;8:男城功勋;16:女成功勋;21:金币;462:功勋;41:魔石
		/// </summary>
		public string currency;
		/// <summary>
		/// true:数值
		/// </summary>
		public int value;
	}
}
