/*
 * Serializable record that holds an integer type together with icon and name strings.
 */
using System;

namespace Config
{
	[Serializable]
	public class CfgAchievementTypeInfo
	{
						public int type;
		public string icon;
		public string name;
		}
}
