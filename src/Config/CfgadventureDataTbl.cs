/*
 * Unity asset of adventure rows. Each row gives innerLevel and lv lists, a boss resource and id,
 * an honor cost list and a scale. It also holds separate award lists for joining, activating and
 * killing, and an integer list of awards to show.
 */
using System.Collections.Generic;
using UnityEngine;


namespace Config
{
	[System.Serializable]
	public class Cfgadventure
	{
		public int id;
		public List<int> innerLevel;
		public List<int> lv;
		public string bossResource;
		public int bossId;
		public List<ActivationConsumption> needHonor;
		public int bossScale;
		public List<AdventureAwardNum> withAward;
		public List<AdventureAwardNum> activeAward;
		public List<AdventureAwardNum> killAward;
		public List<int> showingAward;
	}

	public class CfgadventureTbl : ScriptableObject
	{
		public List<Cfgadventure> data;
	}
}
