/*
 * Serializable record that pairs a list of TypeNum materials and a point value with one
 * TypeNumIsbind reward.
 */
using System;
using System.Collections.Generic;

namespace Config
{
	[Serializable]
	public class CfgOneArmBanditExchange
	{
						public int id;
		public List<TypeNum> materials;
		public int point;
		public TypeNumIsbind reward;
	}
}
