/*
 * Serializable record that maps a currency type string to an integer goods id.
 */
using System;

namespace Config
{
	[Serializable]
	public class CfgCurrencyToGoods
	{
						public string currencyType;
		public int goodsId;
		}
}
