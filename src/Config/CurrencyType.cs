/*
 * Serializable pair of a currency id string and an integer count.
 */
using System;
using UnityEngine;
using Config;

namespace Config
{
	[Serializable]
	public class CurrencyType 
	{
		public string currencyId;
		public int num;
	}
}
