/*
 * Serializable row linking an integer id to its DungeonPracticePrice.
 */
using System;
using UnityEngine;
using Config;

namespace Config
{
	[Serializable]
	public class DungeonPracticeBuy 
	{
		public int id;
		public DungeonPracticePrice price;
	}
}
