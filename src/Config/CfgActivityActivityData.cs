/*
 * A single serializable activity row with no table wrapper of its own. Two OperateUiLocation
 * fields, address and buttonAddress, sit beside a plain string shopAddress and the reward id list.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Config
{
	[System.Serializable]
	public class CfgActivityActivityData
	{
		public int id;
		public string name;
		public int type;
		public int subType;
		public int way;
		public int cost;
		public int isShowDesc;
		public string desc;
		public string timeDesc;
		public List<int> rewards;
		public int rewardWay;
		public OperateUiLocation address;
		public int functionId;
		public string specialDesc;
		public OperateUiLocation buttonAddress;
		public string shopAddress;
		public int isProcessBar;
	}
}
