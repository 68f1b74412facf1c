using System;
using System.Collections.Generic;

namespace Config
{
	[Serializable]
	public class CfgLoginSeven
	{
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
