using System;
using UnityEngine;
using Config;

namespace Config
{
	/// <summary>
	/// One drop id for a career, appearing between minTimes and maxTimes times.
	/// </summary>
	[Serializable]
	public class Drops 
	{
		/// <summary>
		/// 道具id
		/// </summary>
		public int id;
		/// <summary>
		/// 职业
		/// </summary>
		public int career;
		/// <summary>
		/// 最少出现的次数
		/// </summary>
		public int minTimes;
		/// <summary>
		/// 最多出现的次数
		/// </summary>
		public int maxTimes;
	}
}
