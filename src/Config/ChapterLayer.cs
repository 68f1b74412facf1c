/*
 * Serializable pair of integers naming a chapter and a layer inside it.
 */
using UnityEngine;


namespace Config {
	[System.Serializable]
	public class ChapterLayer
	{
		public int chapter;
		public int layer;
	}
}
