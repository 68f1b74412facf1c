/*
 * Serialized asset holding skill templates: each entry carries an id, display name, icon, level,
 * skill type, a cost type paired with a cost kept as a string, wind-up and cooldown times, and
 * attack distance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using JsonFx;
using Config;

namespace Config
{
    public class SkillTpl : ScriptableObject
    {
        public List<SkillTplEntity> tpls;
    }

    [Serializable]
    public class SkillTplEntity
    {
        /// <summary>
        /// 技能id
        /// </summary>
        public int id;
        public string name = "未命名";
        /// <summary>
        /// 技能图标
        /// </summary>
        public string icon = string.Empty;
        public int level;//技能等级
        public string desc;
        public GameSkill.SkillType skillType;//技能类型
        public CostType costType;//消耗类型
        public string cost;//消耗
        public int singTime;//蓄力时长
        public int cdTime;//cd时长
        public int attack_dis;
    }
}
