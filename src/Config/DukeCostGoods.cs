/*
 * Serializable goods cost: an integer goods id and an item count.
 */
using System;
using UnityEngine;
using Config;

namespace Config
{
	[Serializable]
	public class DukeCostGoods 
	{
		public int goodsId;
		public int number;
	}
}
