using System;
using System.Collections.Generic;
using UnityEngine;

namespace Config
{
    /// <summary>
    /// Asset holding buff and debuff entries.
    /// </summary>
    public class SkillBuffTpl : ScriptableObject
    {
        public List<SkillBuffTplEntity> tpls;
    }

    [Serializable]
    public class SkillBuffTplEntity
    {
        /// <summary>
        /// 类型ID
        /// </summary>
        public int id;
        public string name = "未命名";

        /// <summary>
        /// Buff属性
        /// </summary>
        public SkillBuffAttrib[] attrib;

        /// <summary>
        /// 最小随机值   闪避
        /// </summary>
        public int min;

        /// <summary>
        /// 最大随机值  暴击
        /// </summary>
        public int max;

        /// <summary>
        /// 同类buff/debuff id
        /// </summary>
        public int unique_id;

        /// <summary>
        /// 效果等级
        /// </summary>
        public int level;

        /// <summary>
        /// 每个人自己的最大叠加数
        /// </summary>
        public int superposition;

        /// <summary>
        /// 类型
        /// </summary>
        public SkillBuffType type;

        /// <summary>
        /// 触发方式
        /// </summary>      
        public SkillBuffTrigger trigger;

        /// <summary>
        /// 资源ID
        /// </summary>
        public string resource_id;

        /// <summary>
        /// 图标显示
        /// </summary>
        public bool display;

        /// <summary>
        /// 描述
        /// </summary>
        public string description;
    }

    [Serializable]
    public class SkillBuffAttrib
    {
        /// <summary>
        /// 属性类型
        /// </summary>
        public BuffAttr buffAttr;

        /// <summary>
        /// 变化类型
        /// </summary>
        public VariantType variantType;

        /// <summary>
        /// 变化值
        /// </summary>
        public float value;

        /// <summary>
        /// 万分比
        /// </summary>
        public int percentage;
    }
}
