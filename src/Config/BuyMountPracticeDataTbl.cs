/*
 * Unity asset listing MountPracticeBuy rows, plus a serializable price pair of a string value type
 * and an integer amount.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Config
{
	public class BuyMountPracticeDataTbl : ScriptableObject
	{
		public List<MountPracticeBuy> data;
	}

	[System.Serializable]
	public class BuyMountPracticePrice
	{
		public string valType;
		public int val;
	}
}
