/*
 * Unity ScriptableObject asset whose only serialized data is a public list of CfgGwentCard
 * records.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Config
{
	public class CfgGwentCardsTbl : ScriptableObject
	{
				public List<CfgGwentCard> data;
	}
}
