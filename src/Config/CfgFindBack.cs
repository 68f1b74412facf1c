/*
 * Serializable find-back row giving a module number, display names, coin and gold rate lists with
 * matching costs, and a description.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Config
{
    [System.Serializable]
    public class CfgFindBack
    {
        public int module;
        public string name;
        public string showName;
        public int showIconId;
        public List<RateChance> coinRate;
        public List<RateChance> goldRate;
        public int coinCost;
        public int goldCost;
        /// <summary>
        /// Buttons are four fixed pairs of label and R strings, so adding a button means adding
        /// fields here.
        /// </summary>
        public string btn1;
        public string btn1R;
        public string btn2;
        public string btn2R;
        public string btn3;
        public string btn3R;
        public string btn4;
        public string btn4R;
        public string desc;
    }
}
