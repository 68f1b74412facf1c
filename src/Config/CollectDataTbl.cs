using System.Collections.Generic;
using UnityEngine;


namespace Config {
	/// <summary>
	/// Unity asset of collect rows. Each row gives a type, time and times, display resources and
	/// text, currency and goods cost lists, concurrency and interrupt flags, and a free-form
	/// otherValue string.
	/// </summary>
	[System.Serializable]
	public class Collect
	{
		public int id;
		public int type;
		public string name;
		public int time;
		public int times;
		public string resource;
		public string icon;
		public string text;
		public string desc;
		public List<CollectCurNum>  costCur;
		public List<TypeNum>  costGoods;
		public int isConcurrency;
		public int isInterruptable;
		public string otherValue;
	}

	public class CollectDataTbl : ScriptableObject
	{
		public List<Collect> data;
	}
}
