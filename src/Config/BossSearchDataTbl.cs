/*
 * Stores boss lookup rows in a Unity asset: BossSearchDataTbl holds a list of BossSearchData
 * records, and Unity fills each public field by its name when the asset loads.
 */
using UnityEngine;
using System.Collections.Generic;
namespace Config
{
    [System.Serializable]
    public class BossSearchData
    {
        public string bossName;
        public int bossType;
        public string bossLeve;
        public string bossTime;
        public string bossDec;
        public int bossValue;
        public string bossId;
        public int sceneId;
        public string tipsDec;
        public List<int> bossItems;
    }
    public class BossSearchDataTbl : ScriptableObject
    {
        public List<BossSearchData> data;        
    }
}
