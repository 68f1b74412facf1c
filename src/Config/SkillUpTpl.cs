using System;
using System.Collections.Generic;
using UnityEngine;

namespace Config
{
    /// <summary>
    /// Asset holding skill upgrade rows, one per job and skill level.
    /// </summary>
    public class SkillUpTpl : ScriptableObject
    {
        public List<SkillUpBase> tpls;
    }

    [Serializable]
    public class SkillUpBase
    {
        /// <summary>
        /// 职业
        /// </summary>
        public string job;
        /// <summary>
        /// 技能id
        /// </summary>
        public int skillID;
        /// <summary>
        /// 升级等级
        /// </summary>
        public int upgradeLevel;
        /// <summary>
        /// 升级消耗铜钱
        /// </summary>
        public int cost;

        /// <summary>
        /// 下一技能类型
        /// </summary>
        public int nextSkillID;
    }
}
