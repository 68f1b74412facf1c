/*
 * Serializable pair of a currency name string and an integer amount.
 */
using System;
using UnityEngine;
using Config;

namespace Config
{
	[Serializable]
	public class CurrencyNum 
	{
		public string currency;
		public int num;
	}
}
