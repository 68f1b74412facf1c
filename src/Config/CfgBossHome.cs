/*
 * Serializable boss-home row that combines text fields, scene and level numbers, a times count, a
 * BossMapTime enterTime and a single TypeNum cost.
 */
using UnityEngine;
namespace Config
{
    [System.Serializable]
    public class CfgBossHome
    {
        public int id;
        public string name;
        public string desc;
        public string icon;
        public string descReward;
        public string descCost;
        public int scene;
        public int level;
        public int innerLevel;
        public int times;
        public BossMapTime enterTime;
        public TypeNum cost;
        public int time;
    }
}
