/*
 * Unity asset whose only state is a serialized list of CfgPkKing rows.
 */
using System.Collections.Generic;
using UnityEngine;
using Config;

namespace Config
{
	public class DataPkKingTbl : ScriptableObject
	{
		public List<CfgPkKing> data = new List<CfgPkKing>();
	}

}
