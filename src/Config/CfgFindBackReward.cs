/*
 * Serializable reward layout with one list per source. Value lists use CurNum entries and goods
 * lists use TypeNumIsbind, so the two kinds cannot be swapped.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Config
{
    [System.Serializable]
    public class CfgFindBackReward
    {
        public List<CurNum> mainLineValue;
        public List<TypeNumIsbind> mainLineGoods;
        public List<CurNum> bossValue;
        public List<CurNum> clashValue;
        public List<TypeNumIsbind> chonglouGoods;
        public List<CurNum> offLineValue;
        public List<CurNum> livenessValue;
        public List<CurNum> dailyTaskValue;
        public List<TypeNumIsbind> dailyTaskGoods;
    }
}
