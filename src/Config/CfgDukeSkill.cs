/*
 * Serializable record with an id, an lv and text fields, plus a list of DukeSkillCareerAttrType
 * buff attributes.
 */
using System;
using System.Collections.Generic;

namespace Config
{
	[Serializable]
	public class CfgDukeSkill
	{
						public int id;
		public string name;
		public int lv;
		public string icon;
		public List<DukeSkillCareerAttrType> buffAttr;
		public string desc;
		public string tips;

		}
}
