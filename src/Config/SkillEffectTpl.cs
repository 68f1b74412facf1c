using System;
using System.Collections.Generic;
using UnityEngine;

namespace Config
{
    /// <summary>
    /// Asset holding visual effect entries for skills.
    /// </summary>
    public class SkillEffectTpl : ScriptableObject
    {
        public List<SkillEffectTplEntity> tpls;
    }

    [Serializable]
    public class SkillEffectTplEntity
    {
        public int id;
        /// <summary>
        /// 特效类型 
        /// </summary>
        public SkillEffectType type;

        /// <summary>
        /// 飞行距离所需延时
        /// </summary>
        public int delay_time;

        /// <summary>
        /// 飞行速度 像素/秒
        /// </summary>
        public int move_speed;

        /// <summary>
        /// 播放受击特效时间
        /// </summary>
        public int play_beattack_time;

        /// <summary>
        /// 资源ID
        /// </summary>
        public string res_id;

        /// <summary>
        /// 是否使用位图
        /// </summary>
        public bool isbitmap;

        /// <summary>
        /// 帧率
        /// </summary>
        public int fms;

        /// <summary>
        /// 特效位置
        /// </summary>
        public SkillEffectPosition position;

        /// <summary>
        /// Draw layer as a plain number; no range is enforced.
        /// </summary>
        public int layer;

        /// <summary>
        /// sound
        /// </summary>
        public string sound;

        /// <summary>
        /// 描述
        /// </summary>
        public string description;
    }
}
