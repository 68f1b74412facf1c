/*
 * Describes buff rows for a Unity asset table: BuffcfgTbl lists Buffcfg entries, and each entry
 * nests restriction and valid-condition lists plus a Compatibility block of two string lists.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Config
{
	[System.Serializable]
	public class Buffcfg 
	{
		public int    id;
		public string name;
		public string desc;
		public string icon;
		public string resId;
		public int    level;
		public int    type;
		public int    benefit;
		public List<ExceptType>    restriction;
		public int    dataType;
		/// <summary>
		/// Kept as text beside the integer dataType, so any parsing of this value happens where the
		/// row is used.
		/// </summary>
		public string dataValue;
		public int    validType;
		public List<ValidCond>    validCond;
		public int    validValue;
		public int    interval;
		public Compatibility    compatibility;
		public int    changeSceneDelete;
		public int    offlineDelete;
		public int    dealDelete;
		public int    isShow;
		public int    powerEffect;
		public int    skillRemove;
		public int		showType;
		public int buffShowPosition;
	}

	[System.Serializable]
	public class BuffCover
	{
		public string coverAttr;
		public string coverValue;
	}
	
	public class BuffcfgTbl : ScriptableObject {
		public List<Buffcfg> data;
	}
}
