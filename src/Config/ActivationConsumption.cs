using System;

namespace Config
{
	/// <summary>
	/// Goods spent for one activation (CfgadventureData.needHonor, one entry per activation count).
	/// </summary>
	[Serializable]
	public class ActivationConsumption
	{
		public int goodsId;
		public int number;
	}
}
