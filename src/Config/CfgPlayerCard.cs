/*
 * Serializable card record of initial and maximum stars, resource, color, chapterId and a desc
 * string.
 */
using UnityEngine;
using System;

namespace Config
{
	[Serializable]
	public class CfgPlayerCard
	{
		public int cardId;
		public int initStar;
		public int maxStar;
		public int resource;
		public int color;
		public int chapterId;
		public string desc;
	}
}
