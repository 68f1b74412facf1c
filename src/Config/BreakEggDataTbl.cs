/*
 * Defines the break-egg table as a Unity asset. BreakEggDataTbl holds CfgBreakEgg rows, and each
 * row nests cost goods, typed values and two reward groups. Both reward groups are split across
 * the same three parallel slots, c100, c200 and c300.
 */
using UnityEngine;
using System.Collections.Generic;
namespace Config
{
    [System.Serializable]
    public class CfgBreakEgg
    {
        public int id;
        public string desc;
        public List<BreakEggCostGoods> goods;
        public List<BreakEggValues> values;
        /// <summary>
        /// Each slot here is a list of BreakEggOut entries, and each entry pairs one goods item
        /// with a chance value, so one slot can list several outcomes.
        /// </summary>
        public CareerBreakEggOut reward;
        public int times;
        public int dailyTimes;
        /// <summary>
        /// Unlike reward, each slot of this field holds a single BreakEggGoods rather than a list.
        /// </summary>
        public CareerBreakEggGoods timesGoods;
    }

    [System.Serializable]
    public class BreakEggCostGoods
    {
        public int id;
        public int num;
    }

    [System.Serializable]
    public class BreakEggValues
    {
        public string type;
        public int num;
    }

    [System.Serializable]
    public class BreakEggOut
    {
        public BreakEggGoods goods;
        public int chance;
    }

    [System.Serializable]
    public class CareerBreakEggGoods
    {
        public BreakEggGoods c100;
        public BreakEggGoods c200;
        public BreakEggGoods c300;
    }

    [System.Serializable]
    public class CareerBreakEggOut
    {
        public List<BreakEggOut> c100;
        public List<BreakEggOut> c200;
        public List<BreakEggOut> c300;
    }

    [System.Serializable]
    public class BreakEggGoods
    {
        public int id;
        public int num;
        public int isBind;
    }

    public class BreakEggDataTbl : ScriptableObject
    {
        public List<CfgBreakEgg> data;
    }
}
