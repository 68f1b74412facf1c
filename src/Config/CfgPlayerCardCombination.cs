/*
 * Serializable record that ties a combinationId to a chapterId and holds lists of
 * PlayerCardCombinationType entries and effect attributes.
 */
using System;
using System.Collections.Generic;

namespace Config
{
	[Serializable]
	public class CfgPlayerCardCombination
	{
						public int combinationId;
		public int chapterId;
		public string title;
		public string desc;
		public List<PlayerCardCombinationType> combination;
		public List<PlayerCardCombinationAttrType>effectAttr;
	}
}
