/*
 * Main-line dungeon chapter data: three award items, scene and boss map ids, condition lists,
 * award lists, boss and map display strings, and a chapter number.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Config;

namespace Config
{
	[Serializable]
	public class DungeonMainLineAward 
	{
		/// <summary>
		/// First, second and third award slots each hold a single AwardItem, separate from the
		/// award lists below.
		/// </summary>
		public AwardItem firstAward;
		public AwardItem secondAward;
		public AwardItem thirdAward;
		public int sceneId;
		public int bossMap;
		/// <summary>
		/// The map, experience and boss conditions are three independent Cond lists.
		/// </summary>
		public List<Cond> mapConds;
		public List<Cond> expConds;
		public List<Cond> bossConds;
		public List<ChapterAwardTypeNum> award;
		public List<ChapterAwardTypeNum> bossAward;
		public List<string> bossRes;
		public List<string> desc;
		public List<string> descEnd;
		public int mapBossid;
		public string mapBossres;
		public List<MapLuData> mapLu;
		public string mapSprName;
		public int chapter;
	}
}
