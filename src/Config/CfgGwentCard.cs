/*
 * Serializable card record of integer attributes, a list of skillIds, and res and desc strings.
 * Its effectedByBuff and effectedByDebuff fields are plain ints.
 */
using System;
using System.Collections.Generic;

namespace Config
{
	[Serializable]
	public class CfgGwentCard
	{
						public int id;
		public string name;
		public int influence;
		public int cardType;
		public int cardSubtype;
		public int effectedByBuff;
		public int effectedByDebuff;
		public int power;
		public List<int> skillIds;
		public string res;
		public string desc;
		}
}
