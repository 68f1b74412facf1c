/*
 * Stores card rows in a Unity asset. Each CardConfig carries price numbers, a RewardDay reward and
 * a list of CardPrivilege entries, and each entry pairs a function number with a parameter string.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Config
{
	[System.Serializable]
	public class CardConfig
	{
		public int id;
		public string activityType;
		public int priority;
		public int rmb;
		public int firstReward;
		public RewardDay reward;
		public int rewardTimes;
		public string privilegesDesc;
		public List<CardPrivilege> privileges;
		public string proId;		
	}

	[System.Serializable]
	public class CardPrivilege
	{
		public int function;
		public string parms;
		
	}

	
	public class CardConfigTbl : ScriptableObject
	{
		public List<CardConfig> data;
	}
}
