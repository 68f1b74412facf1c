using System;
using System.Collections.Generic;

namespace Config
{
	[Serializable]
	public class CfgLoginSeven
	{
		/// <summary>LoginSevenResp info is_receive: 1 once the day's reward is taken (ActivityManager).</summary>
		public enum OperateType { Received = 1 }
						public int id;
		/// <summary>
		/// limit is a single nested value, stored inline within each row.
		/// </summary>
		public LoginSevenCondition limit;
		public List<LoginSevenRewardGoodsCareer> rewards;
		public string resources;
		public string describe;
		}
}
