/*
 * A ScriptableObject asset that stores a list of CfgCurrencyToGoods rows.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Config
{
	public class DataCurrencyToGoodsTbl : ScriptableObject 
	{
		public List<CfgCurrencyToGoods> data;
	}
}
