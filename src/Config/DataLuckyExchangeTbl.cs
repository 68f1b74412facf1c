/*
 * Unity asset whose only state is a serialized list of LuckyExchange rows.
 */
using System.Collections.Generic;
using UnityEngine;
using Config;

namespace Config
{
	public class DataLuckyExchangeTbl : ScriptableObject
	{
		public List<LuckyExchange> data = new List<LuckyExchange>();
	}

}
