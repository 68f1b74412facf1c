/*
 * Binds one integer career value to a single DukeSkillAttrType attribute bundle.
 */
using System;
using UnityEngine;
using Config;

namespace Config
{
	[Serializable]
	public class DukeSkillCareerAttrType 
	{
		public int career;
		public DukeSkillAttrType attr;
	}
}
