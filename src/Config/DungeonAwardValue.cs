/*
 * Serializable pair of a value type string and an integer value.
 */
using System;
using UnityEngine;
using Config;

namespace Config
{
	[Serializable]
	public class DungeonAwardValue 
	{
		public string valueType;
		public int value;
	}
}
