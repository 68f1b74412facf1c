/*
 * Serializable pair of a type string and an integer count.
 */
using System;
using UnityEngine;
using Config;

namespace Config
{
	[Serializable]
	public class CurrnecyList 
	{
		public string type;
		public int num;
	}
}
