/*
 * Unity asset whose only state is a serialized list of WheelLuckyData rows.
 */
using System.Collections.Generic;
using UnityEngine;
using Config;

namespace Config
{
	public class DataWheelLuckyTbl : ScriptableObject
	{
		public List<WheelLuckyData> data = new List<WheelLuckyData>();
	}

}
