using System;
using System.Collections.Generic;
using UnityEngine;
using Config;

namespace Config
{
	/// <summary>
	/// One row of the continue-recharge table; rewards is a list of ids whose meaning is fixed by
	/// the code that reads it.
	/// </summary>
	[Serializable]
	public class ContinueRechargeConfig 
	{
		/// <summary>
		/// id
		/// </summary>
		public int id;
		/// <summary>
		/// 名字
		/// </summary>
		public string name;
		/// <summary>
		/// 奖励
		/// </summary>
		public List<int> rewards;
		/// <summary>
		/// 描述
		/// </summary>
		public string desc;
	}

	/// <summary>
	/// Asset wrapper so the rows can be stored and loaded as a Unity ScriptableObject.
	/// </summary>
	public class ContinueRechargeConfigTbl : ScriptableObject
	{
		/// <summary>
		/// Initialised so an asset with no rows gives an empty list, not null.
		/// </summary>
		public List<ContinueRechargeConfig> data = new List<ContinueRechargeConfig>();
	}

}
