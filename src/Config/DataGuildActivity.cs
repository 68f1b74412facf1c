using System;
using System.Collections.Generic;
using UnityEngine;
using Config;

namespace Config
{
	/// <summary>
	/// One guild activity; it shows only when the guild level reaches needGuildLevel and functionId
	/// is open.
	/// </summary>
	[Serializable]
	public class DataGuildActivity 
	{
		/// <summary>
		/// 序号
		/// </summary>
		public int id;
		/// <summary>
		/// _字段 Name
		/// </summary>
		public string name;
		/// <summary>
		/// 资源名
		/// </summary>
		public string icon;
		/// <summary>
		/// 需要的公会等级
		/// </summary>
		public int needGuildLevel;
		/// <summary>
		/// 活动跳转
		/// </summary>
		public GuildActivityJumpUrl url;
		/// <summary>
		/// 活动跳转参数
		/// </summary>
		public string subUrl;
		/// <summary>
		/// 红点标识
		/// </summary>
		public string redPointNode;
		/// <summary>
		/// 标识功能模块是否开启
		/// </summary>
		public int functionId;
	}

	/// <summary>
	/// Asset wrapper for guild activity rows.
	/// </summary>
	public class DataGuildActivityTbl : ScriptableObject
	{
		/// <summary>
		/// Starts empty so a missing activity table lists nothing.
		/// </summary>
		public List<DataGuildActivity> data = new List<DataGuildActivity>();
	}

}
