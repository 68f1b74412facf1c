/*
 * Serializable record that maps an integer subtype to a name string.
 */
using System;

namespace Config
{
	[Serializable]
	public class CfgAchievementSubtypeInfo
	{
						public int subtype;
		public string name;
		}
}
