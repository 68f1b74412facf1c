/*
 * Groups plain DukeAttr entries with DukePerAttr entries, which also carry an attribute module.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Config;

namespace Config
{
	[Serializable]
	public class DukeSkillAttrType 
	{
		public List<DukeAttr> addAttr;
		public List<DukePerAttr> perAttr;
	}
}
