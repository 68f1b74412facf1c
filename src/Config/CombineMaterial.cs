/*
 * Serializable record that pairs an integer goodsId with an integer number.
 */
using System;

namespace Config
{
	[Serializable]
	public class CombineMaterial
	{
						public int goodsId;
		public int number;
		}
}
