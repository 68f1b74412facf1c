/*
 * Serializable record that holds ids, a MonRange position, a type string, num and respawn
 * integers, and a list of RewardInfo goods.
 */
using System;
using System.Collections.Generic;

namespace Config
{
	[Serializable]
	public class CfgCollectRefresh
	{
						public int id;
		public int collectId;
		public int sceneId;
		public MonRange position;
		public string type;
		public int num;
		public int respawn;
		public List<RewardInfo> goods;
		}
}
