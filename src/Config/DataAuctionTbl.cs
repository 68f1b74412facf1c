/*
 * Unity asset whose only state is a serialized list of CfgAuction rows.
 */
using System.Collections.Generic;
using UnityEngine;
using Config;

namespace Config
{
	public class DataAuctionTbl : ScriptableObject
	{
		public List<CfgAuction> data = new List<CfgAuction>();
	}

}
