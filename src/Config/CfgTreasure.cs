/*
 * Serializable record with a scene name and a ScenePos, a list of RewardInfoDest rewards, and
 * monChance, monId and time integers.
 */
using System;
using System.Collections.Generic;

namespace Config
{
	[Serializable]
	public class CfgTreasure
	{
						public int id;
		public int tipsType;
		public string image;
		public string text;
		public string sceneName;
		public ScenePos scenePos;
		public List<RewardInfoDest> reward;
		public int monChance;
		public int monId;
		public int time;
		}
}
