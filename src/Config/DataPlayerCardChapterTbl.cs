/*
 * Unity asset whose only state is a serialized list of CfgPlayerCardChapter rows.
 */
using System.Collections.Generic;
using UnityEngine;
using Config;

namespace Config
{
	public class DataPlayerCardChapterTbl : ScriptableObject
	{
		public List<CfgPlayerCardChapter> data = new List<CfgPlayerCardChapter>();
	}

}
