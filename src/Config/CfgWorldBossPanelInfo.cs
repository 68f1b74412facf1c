/*
 * Serializable world-boss panel row giving a lv, a list of open and end times, a description,
 * award entries and a startChance string.
 */
using UnityEngine;
using System.Collections.Generic;
namespace Config
{
    [System.Serializable]
    public class CfgWorldBossPanelInfo
    {
        public int lv;
        public List<OpenEndTime> openTimes;
        public string desc;
        public List<AdventureAwardNum> showAward;
        public string startChance;
    }
}
