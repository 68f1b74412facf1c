using System;
using System.Collections.Generic;
using UnityEngine;
using Config;

namespace Config
{
	/// <summary>
	/// One mount skill row, keyed by stage and lv; the bindGold and gold cost lists, together with
	/// the material and times-limit lists, sit side by side, so keep their entries lined up when
	/// editing.
	/// </summary>
	[Serializable]
	public class DataMountSkill 
	{
		/// <summary>
		/// 阶数
		/// </summary>
		public int stage;
		/// <summary>
		/// 可重生次数
		/// </summary>
		public int lv;
		/// <summary>
		/// 行为
		/// </summary>
		public int career;
		/// <summary>
		/// _字段 Name
		/// </summary>
		public string name;
		/// <summary>
		/// 坐骑升级条件
		/// </summary>
		public MountConditionType condition;
		/// <summary>
		/// 重生属性
		/// </summary>
		public List<PropertyMountSkill> attr;
		/// <summary>
		/// 消耗魔石
		/// </summary>
		public List<int> bindGold;
		/// <summary>
		/// 消耗灵气
		/// </summary>
		public List<int> gold;
		/// <summary>
		/// 培养列表形象id
		/// </summary>
		public string pannelResId;
		/// <summary>
		/// 重生符要求
		/// </summary>
		public string proOneDes;
		/// <summary>
		/// 重生消耗材料
		/// </summary>
		public List<MountSkillGoodsList> materialId;
		/// <summary>
		/// 重生消耗次数
		/// </summary>
		public List<MountTimesType> timesLimit;
		/// <summary>
		/// 属性概率
		/// </summary>
		public List<MountSkillShowData> showAttr;
		/// <summary>
		/// 技能配置
		/// </summary>
		public List<MountSkillType> activeSkill;
		/// <summary>
		/// 作废
		/// </summary>
		public string skillRes;
		/// <summary>
		/// 技能描述
		/// </summary>
		public string skillDes;
	}

	/// <summary>
	/// Asset wrapper for mount skill rows.
	/// </summary>
	public class DataMountSkillTbl : ScriptableObject
	{
		/// <summary>
		/// Empty by default so a missing table yields no skills.
		/// </summary>
		public List<DataMountSkill> data = new List<DataMountSkill>();
	}

}
