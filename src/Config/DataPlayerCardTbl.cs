/*
 * Unity asset whose only state is a serialized list of CfgPlayerCard rows.
 */
using System.Collections.Generic;
using UnityEngine;
using Config;

namespace Config
{
	public class DataPlayerCardTbl : ScriptableObject
	{
		public List<CfgPlayerCard> data = new List<CfgPlayerCard>();
	}

}
