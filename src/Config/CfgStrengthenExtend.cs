/*
 * Serializable strengthen-extend row giving equipment and strengthen levels, general costs, a
 * ratio and separate success costs, each split into currency and goods lists.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Config
{
	[System.Serializable]
	public class CfgStrengthenExtend
	{
		public int equipLv;
		public int extendEquipLv;
		public int strengthenLv;
		public List<StrengthenExtendCurrencyCost> generalCurrencyCost;
		public List<StrengthenExtendGoodsCost> generalGoodsCost;
		public int ratio;
		public List<StrengthenExtendCurrencyCost> successCurrencyCost;
		public List<StrengthenExtendGoodsCost> successGoodsCost;
	}
}
