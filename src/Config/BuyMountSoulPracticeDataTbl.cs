/*
 * Unity asset listing MountSoulPracticeBuy rows, plus a serializable price pair of a string value
 * type and an integer.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Config
{
	public class BuyMountSoulPracticeDataTbl : ScriptableObject
	{
		public List<MountSoulPracticeBuy> data;
	}
	[System.Serializable]
	public class BuyMountSoulPracticePrice
	{
		public string valType;
		public int val;
	}

	
}
