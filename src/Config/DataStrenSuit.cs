using System;
using System.Collections.Generic;
using UnityEngine;
using Config;

namespace Config
{
	/// <summary>
	/// One strengthen-suit tier; per the notes, career 0 means no class requirement, stren has a
	/// minimum of 2, and skill may be left empty.
	/// </summary>
	[Serializable]
	public class DataStrenSuit 
	{
		/// <summary>
		/// true, type:array,8,职业需求,无需求seq:0,防止托管状态不能变更
		/// </summary>
		public int career;
		/// <summary>
		/// true, type:number, min:2, String,部位强化条件
		/// </summary>
		public int stren;
		/// <summary>
		/// true, haveToClient:客户端文本, type:string, String, 属性
		/// </summary>
		public string attr;
		/// <summary>
		/// 属性加成比例
		/// </summary>
		public NewAttrAddPer attracc;
		/// <summary>
		/// true, type:object, 技能可不填
		/// </summary>
		public List<SkillNum> skill;
		/// <summary>
		/// true, type:number, 强化等阶
		/// </summary>
		public int color;
		/// <summary>
		/// 光环资源
		/// </summary>
		public string halosResId;
		/// <summary>
		/// 光环名称
		/// </summary>
		public string halosName;
	}

	/// <summary>
	/// Asset wrapper for strengthen-suit tiers.
	/// </summary>
	public class DataStrenSuitTbl : ScriptableObject
	{
		/// <summary>
		/// Empty by default so a missing table gives no suit bonuses.
		/// </summary>
		public List<DataStrenSuit> data = new List<DataStrenSuit>();
	}

}
