using System;
using UnityEngine;
using Config;

namespace Config
{
	/// <summary>
	/// A reward granted once process reaches the given value.
	/// </summary>
	[Serializable]
	public class DungeonGuildAward 
	{
		/// <summary>
		/// 进度
		/// </summary>
		public int process;
		/// <summary>
		/// 道具
		/// </summary>
		public DungeonTypeNum item;
	}
}
