/*
 * Links a buff id to a list of DukeAttrType entries, each pairing a career with its added
 * attribute list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Config;

namespace Config
{
	[Serializable]
	public class DukeBuffAttrType 
	{
		/// <summary>
		/// 给战队增加的buff
		/// </summary>
		public int id;
		/// <summary>
		/// id为-1的buff默认根据等级增加的，非-1的buff是能量兑换的，注意活动
		/// </summary>
		public List<DukeAttrType> buffAttr;
	}
}
