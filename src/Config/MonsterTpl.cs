/*
 * Serialized ScriptableObject asset storing monster templates as a list; each entry holds an id, a
 * name and a level, which Unity saves because the class is marked Serializable.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Config;

namespace Config
{
    public class MonsterTpl : ScriptableObject
    {
        public List<MonsterBase> tpls;
    }

    [Serializable]
    public class MonsterBase
    {
        public int monsterID;

        /// <summary>
        /// 名字
        /// </summary>
        public string name;

        /// <summary>
        /// 等级
        /// </summary>
        public int lv;
    }
}
