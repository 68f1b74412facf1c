using System;
using System.Collections.Generic;
using UnityEngine;

namespace Config
{
    /// <summary>
    /// Asset holding the full map table with entry rules, opening times and play options.
    /// </summary>
    public class MapTpl : ScriptableObject
    {
        public List<MapBase> tpls;
    }

    [Serializable]
    public class MapBase
    {
        /// <summary>
        /// 地图ID
        /// </summary>
        public int id;   
        /// <summary>
        /// 地图类型(1野外，2副本，3特殊行间)
        /// </summary>
        public int type;
        /// <summary>
        /// 地图名字
        /// </summary>
        public string name;
        /// <summary>
        /// 地图遮罩ID
        /// </summary>
        public int mask_id;
        /// <summary>
        /// 地图等级
        /// </summary>
        public int lv;
        /// <summary>
        /// 玩家初始出生区 
        /// </summary>
        public MapPos init_positions;
        /// <summary>
        /// 玩家死亡回城区域
        /// </summary>
        public MapPos releave_positions;
        /// <summary>
        /// 安全区
        /// </summary>
        public MapPos safe_area;

        #region 地图进入条件
        
        /// <summary>
        /// 进入条件
        /// </summary>
        public List<EnterRequire> enter_conds = new List<EnterRequire>();
        /// <summary>
        /// 进入消耗
        /// </summary>
        public List<EnterCost> enter_costs = new List<EnterCost>();

        #endregion

        #region 地图开放时间

        /// <summary>
        /// Begin and end times are separate lists; nothing here ties an entry in one to the same
        /// index in the other.
        /// </summary>
        public List<MapTime> begin_times = new List<MapTime>();

        public List<MapTime> end_times = new List<MapTime>();

        /// <summary>
        /// Event ids sit between the opening and reset times; nothing shown links them to either
        /// list.
        /// </summary>
        public List<int> eventIDs = new List<int>();

        /// <summary>
        /// Lists start empty, so a map with no entries here has no time rules set.
        /// </summary>
        public List<MapTime> reset_times = new List<MapTime>();

        #endregion

        /// <summary>
        /// 是否允许显示玩家
        /// </summary>
        public bool person;
        /// <summary>
        /// 地图是否允许显示怪物
        /// </summary>
        public bool monster;
        /// <summary>
        /// 最大人数
        /// </summary>
        public int max_person;
        /// <summary>
        /// pk模式
        /// </summary>
        public PKMODE pk_mode;

        /// <summary>
        /// 保护罩是否影响本地图
        /// </summary>
        public bool protect_rook;

        /// <summary>
        /// 是否允许使用坐骑(0不允许，1允许)
        /// </summary>
        public bool option_mount;

        /// <summary>
        /// 可否使用减速符
        /// </summary>
        public bool option_rel;

        /// <summary>
        /// Values are stored as integers in serialized assets, so reordering or renumbering changes
        /// existing maps.
        /// </summary>
        public enum PKMODE
        {
            None = 0,
            Default = 1,
            Peace = 2,
            Team = 3,
            Guild = 4,
            GoodEvil = 5,//善恶模式

            All = 6,
        }

        /// <summary>
        /// 禁止使用技能
        /// </summary>
        public List<int> ban_skills = new List<int>();

        /// <summary>
        /// 禁止使用物品
        /// </summary>
        public List<int> ban_goodslist = new List<int>();

        /// <summary>
        /// 掉落时间
        /// </summary>
        public int drop_recover_time;

        /// <summary>
        /// 死亡掉装备
        /// </summary>
        public bool die_drop_equip;

        /// <summary>
        /// 怪物可不可以跨地图打怪
        /// </summary>
        public bool monster_across_monster;
    }

    /// <summary>
    /// Rectangle given by two corners; which axis grows downward depends on the map coordinates
    /// used.
    /// </summary>
    [Serializable]
    public class MapPos
    {
        /// <summary>
        /// 左上角位置
        /// </summary>
        public Vector2 leftup;
        /// <summary>
        /// 右下角位置
        /// </summary>
        public Vector2 rightdown;
    }

    /// <summary>
    /// 地图进入条件
    /// </summary>
    [Serializable]
    public class EnterRequire
    {
        /// <summary>
        /// 进入条件类型
        /// </summary>
        public MapRequire type;
        /// <summary>
        /// Id and value mean different things per type: LEVEL uses the level, ITEM uses item id and
        /// count.
        /// </summary>
        public enum MapRequire
        {
            None = 0,
            LEVEL = 1,//等级限制【等级】
            MONEY = 2,//货币限制（货币）
            ITEM = 3,//道具限制（【物品id】【个数】）
        }
        public int id;
        public int value;
    }

    [Serializable]
    public class EnterCost
    {
        /// <summary>
        /// For MONEY, id holds the currency type and value the amount; for ITEM, id is the item id.
        /// </summary>
        public MapCost type;
        public enum MapCost
        {
            None = 0,
            MONEY = 1,//货币（消耗类型,数量）
            ITEM = 2,//道具（物品ID,数量）
        }
        public int id;
        public int value;
    }

    [Serializable]
    public class MapTime
    {
        public TimeType type;
        /// <summary>
        /// Which of the fields below apply depends on this type; the rest are left as stored.
        /// </summary>
        public enum TimeType
        {
            None = 0,
            day = 1,//星期
            week = 2,//第几周
            month = 3,//月份
            interval = 4,//每X天
            fix = 5,//固定时间
        }
        #region 进入时长相关
        /// <summary>
        /// 小时
        /// </summary>
        public int hour;
        /// <summary>
        /// 分钟
        /// </summary>
        public int min;
        /// <summary>
        /// 秒
        /// </summary>
        public int second;
        #endregion

        #region 副本开放时长相关
        public int week;
        public int month;
        public int day;
        #endregion

        /// <summary>
        /// General value whose meaning depends on type, such as the day count for interval.
        /// </summary>
        public int value;
    }
}
