/*
 * Unity asset whose only state is a serialized list of CfgOneArmBanditExchange rows.
 */
using System.Collections.Generic;
using UnityEngine;
using Config;

namespace Config
{
	public class DataOneArmBanditExchangeTbl : ScriptableObject
	{
		public List<CfgOneArmBanditExchange> data = new List<CfgOneArmBanditExchange>();
	}

}
