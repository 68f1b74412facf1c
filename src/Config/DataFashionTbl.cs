/*
 * Unity asset whose only state is a serialized list of FashionData rows.
 */
using System.Collections.Generic;
using UnityEngine;
using Config;

namespace Config
{
	public class DataFashionTbl : ScriptableObject
	{
		public List<FashionData> data = new List<FashionData>();
	}

}
