/*
 * Serializable record with a scene and several point and death integers, a list of PkKingCurNum
 * rewards and an integer interval.
 */
using System;
using System.Collections.Generic;

namespace Config
{
	[Serializable]
	public class CfgPkKing
	{
						public int id;
		public int scene;
		public int point;
		public int death;
		public int monsterPoint;
		public int playerPoint;
		public List<PkKingCurNum> reward;
		public int interval;
	}
}
