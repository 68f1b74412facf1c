/*
 * Unity asset whose only state is a serialized list of CfgNewShop rows.
 */
using System.Collections.Generic;
using UnityEngine;
using Config;

namespace Config
{
	public class DataNewShopTbl : ScriptableObject
	{
		public List<CfgNewShop> data = new List<CfgNewShop>();
	}

}
