using System;

namespace Config
{
	/// <summary>
	/// A fruit attribute and how many of it a career may use (CfgDungeon fruit limits).
	/// </summary>
	[Serializable]
	public class AttrNum
	{
		public string attr;
		public int num;
	}
}
