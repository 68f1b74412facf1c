using System.Collections.Generic;
using UnityEngine;


namespace Config {
	/// <summary>
	/// Unity asset of collect spawn rows placing a collectId in a sceneId at an XY position. Each
	/// row also holds an amount range and respawn settings.
	/// </summary>
	[System.Serializable]
	public class CollectRefreshCfg
	{
		public int id;
		public int collectId;
		public int sceneId;
		public MinMax amount;
		public int isDel;
		public int isMulti;
		public int isRespawn;
		public int respawnTime;
		public XY position;
	}

	public class CollectRefreshDataTbl : ScriptableObject
	{
		public List<CollectRefreshCfg> data;
	}
}
