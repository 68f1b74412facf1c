/*
 * Unity asset whose only state is a serialized list of CfgPlayerCardCombination rows.
 */
using System.Collections.Generic;
using UnityEngine;
using Config;

namespace Config
{
	public class DataPlayerCardCombinationTbl : ScriptableObject
	{
		public List<CfgPlayerCardCombination> data = new List<CfgPlayerCardCombination>();
	}

}
