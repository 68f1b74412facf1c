/*
 * Unity asset of chonglou buff rows, each giving a level, a currency price list, a buffId and a
 * time.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Config
{
	[System.Serializable]
	public class ChonglouBuff
	{
		public int level;
		public List<BuffCostCurrency> price;
		public int buffId;
		public int time;
	}

	[System.Serializable]
	public class BuffCostCurrency
	{
		public string currency;
		public int num;
	}

	public class ChonglouBuffDataTbl : ScriptableObject
	{
		public List<ChonglouBuff> data;
	}
}
