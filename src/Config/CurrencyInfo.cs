/*
 * Pairs an integer random count with a list of CurrencyData entries, initialized empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Config;

namespace Config
{
	[Serializable]
	public class CurrencyInfo 
	{
		public int randomCount;
		public List<CurrencyData> lists = new List<CurrencyData>();
	}
}
