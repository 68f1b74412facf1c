/*
 * Serializable record with a startDay, a list of integer reward ids, a rewardWay and a functionId,
 * two OperateUiLocation values, several description strings and an integer isProcessBar.
 */
using System;
using System.Collections.Generic;

namespace Config
{
	[Serializable]
	public class  CfgLoginActivityData
	{
						public int id;
		public string name;
		public int startDay;
		public List<int> rewards;
		public int rewardWay;
		public int functionId;
		public string specialDesc;
		public OperateUiLocation address;
		public OperateUiLocation buttonAddress;
		public string shopAddress;
		public int isProcessBar;
		}
}
