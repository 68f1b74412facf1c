/*
 * Unity asset listing scene function rows, where each row pairs an integer type with two strings.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Config
{
	[System.Serializable]
	public class CfgSceneFunc
	{
		public int type;
	    public string function;
		public string functionUI;
	}
	public class CfgSceneFuncTbl : ScriptableObject {
		public List<CfgSceneFunc> data;
	}
}
