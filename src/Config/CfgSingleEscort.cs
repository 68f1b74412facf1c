/*
 * Serializable record with cost and reward lists, SingleEscortCond conditions, SingleEscortPathEnd
 * path entries, resource fields and an integer canTransfer.
 */
using System;
using System.Collections.Generic;

namespace Config
{
	[Serializable]
	public class CfgSingleEscort

	{
						public int id;
		public string carName;
		public int type;
		public int color;
		public List<TypeNum> cost;
		public List<TypeNumIsbind> reward;
		public int time;
		public List<SingleEscortCond> conds;
		public List<SingleEscortPathEnd> path;
		public int resourceType;
		public string resource;
		public int canTransfer;
		}
}
