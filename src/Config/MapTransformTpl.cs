/*
 * Serialized asset listing map transfer points: each entry pairs a trigger Rect on the current map
 * with a target map id, name and resource id, plus a landing Rect on that target map.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Config
{
    public class MapTransformTpl : ScriptableObject
    {
        public List<MapTransformBase> tpls;
    }

    [Serializable]
    public class MapTransformBase
    {
        public int id;

        /// <summary>
        /// 传送门触发区域
        /// </summary>
        public Rect activeArea;

        /// <summary>
        /// 去向地图ID
        /// </summary>
        public int targetMapID;
        public string targetMapName;
        /// <summary>
        /// 目标地图上的目的地
        /// </summary>
        public Rect targetArea;
        public int targetResourceID;
    }
}
