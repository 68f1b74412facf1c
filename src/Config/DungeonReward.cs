/*
 * Serializable reward entry with integer type, number and bind flag fields.
 */
using System;
using UnityEngine;
using Config;

namespace Config
{
	[Serializable]
	public class DungeonReward 
	{
		public int type;
		public int num;
		public int isBind;
	}
}
