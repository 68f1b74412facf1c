/*
 * Unity asset whose only state is a serialized list of CfgNewShopGoods rows.
 */
using System.Collections.Generic;
using UnityEngine;
using Config;

namespace Config
{
	public class DataNewShopGoodsTbl : ScriptableObject
	{
		public List<CfgNewShopGoods> data = new List<CfgNewShopGoods>();
	}

}
