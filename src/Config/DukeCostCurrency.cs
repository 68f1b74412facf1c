/*
 * Serializable currency cost: a currency name string and an integer value.
 */
using System;
using UnityEngine;
using Config;

namespace Config
{
	[Serializable]
	public class DukeCostCurrency 
	{
		public string currency;
		public int value;
	}
}
