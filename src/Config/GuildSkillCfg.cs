using System;
using System.Collections.Generic;
using UnityEngine;
using JsonFx.Json;

namespace Config
{
	/// <summary>
	/// Each row is one level of one skill. The career field below accepts only the values listed in
	/// its own note.
	/// </summary>
	[Serializable]
	public class GuildSkill 
	{
        /// <summary>
        /// guild skill id
        /// </summary>
        public int id;
        /// <summary>
        ///1, 2, 4, 5, 6 
        ///1-战士，2-刺客，4-弓箭手，5-祭师，6-符咒师
        /// </summary>
        public int career;
        /// <summary>
        /// skill level
        /// </summary>
        public int lv;
        /// <summary>
        /// skill name
        /// </summary>
        public string name;
        /// <summary>
        /// skill desc
        /// </summary>
        public string desc;
        /// <summary>
        /// 所需货币
        /// </summary>
        public List<TypeNum> goods;
        /// <summary>
        /// curs is a second cost list beside goods and uses the CurNum type, so a cost may appear
        /// in either list.
        /// </summary>
        public List<CurNum> curs;
        /// <summary>
        /// 附加属性
        /// </summary>
        public GuildSkillAttr attrs;
        /// <summary>
        /// 符文效果
        /// </summary>
        public List<SkillFuwenLv> effects;
        /// <summary>
        /// 开启要求
        /// </summary>
        public int guildLv;
        /// <summary>
        /// 开启要求
        /// </summary>
        public int playerLv;

        public string icon;
    }

    /// <summary>
    /// attr adds fixed values and perAttr adds percentage values. NewAttrAddPer uses the same two
    /// list types under other names.
    /// </summary>
    [Serializable]
    public class GuildSkillAttr
    {
        /// <summary>
        /// 固定属性
        /// </summary>
        public List<AttrTypeNum> attr;
        /// <summary>
        /// 百分比属性
        /// </summary>
        public List<ModAttrTypeNum> perAttr;
    }

    /// <summary>
    /// Asset holding every GuildSkill row. Unity stores the list under the name data, so renaming
    /// the field leaves existing assets with an empty list.
    /// </summary>
    public class GuildSkillDataTbl : UnityEngine.ScriptableObject
    {
        public List<GuildSkill> data;
    }
}
