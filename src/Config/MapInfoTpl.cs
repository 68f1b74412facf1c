using System;
using System.Collections.Generic;
using UnityEngine;
using Config;

namespace Config
{
    /// <summary>
    /// Asset holding per-map info entries, separate from the fuller map table in MapTpl.
    /// </summary>
    public class MapInfoTpl : ScriptableObject
    {
        public List<MapInfoBase> tpls;
    }

    [Serializable]
    public class MapInfoBase
    {

        /// <summary>
        /// 地图ID
        /// </summary>
        public int id;

        /// <summary>
        /// 地图类型
        /// </summary>
        public int type;

        /// <summary>
        /// 地图名
        /// </summary>
        public string name;

        /// <summary>
        /// 地图资源ID
        /// </summary>
        public int res_id;

        /// <summary>
        /// 等级
        /// </summary>
        public int lv;

        /// <summary>
        /// 5倍行配置
        /// </summary>
        public int[] elem;

    }
}
