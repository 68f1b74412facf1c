/*
 * Plain serializable records nested inside larger config rows: id and count pairs, step and cap
 * values, indexed property lists, invitation conditions and item rewards. None of them has
 * behaviour, and Unity stores only their public fields.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using JsonFx.Json;

namespace Config
{
    [Serializable]
    public class IdNum
    {
        public int id;
        public int num;
    }
    /// <summary>
    /// Unlike IdNum, a single id here carries a whole list of numbers.
    /// </summary>
    [Serializable]
    public class IdNums
    {
        public int id;
        public List<int> nums;
    }

    /// <summary>
    /// Nothing here ties step to max or keeps either of them positive.
    /// </summary>
    [Serializable]
    public class Increment
    {
        public int step;
        public int max;
    }

    [Serializable]
    public class IndexPropertyList
    {
        public int index;
        public List<PropertyList> attr;
    }

    [Serializable]
    public class InnerAttr
    {
        public List<PropertyList> add;
        public List<PropertyList> pro;
    }

    /// <summary>
    /// 功能性描述
    /// </summary>
    [Serializable]
    public class InviteCondition
    {
        /// <summary>
        /// 类型
        /// </summary>
        public string conditionType;
        /// <summary>
        /// 参数1
        /// </summary>
        public int param1;
        /// <summary>
        /// 参数2
        /// </summary>
        public int param2;
        /// <summary>
        /// 参数3
        /// </summary>
        public int num;
    }

    [Serializable]
    public class ItemReward
    {
        public int gid;
        public int number;
        /// <summary>
        /// 绑定方式.0.功能绑定.1.绑定.2.非绑定
        /// </summary>
        public int bind;
    }
}
