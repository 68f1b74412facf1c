using System.Collections.Generic;
using UnityEngine;

namespace Config
{
	/// <summary>
	/// Unity asset of clash count rows, each keyed by vip number and giving maxCount, everyCount,
	/// gold and addGold.
	/// </summary>
	[System.Serializable]
	public class Clashcountcfg
	{
		public int vip;
		public int maxCount;
		public int everyCount;
		public int gold;
		public int addGold;
	}
	
	public class ClashcountcfgTbl : ScriptableObject
	{
		public List<Clashcountcfg> data;
	}
}
