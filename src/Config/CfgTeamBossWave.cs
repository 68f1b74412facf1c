/*
 * Serializable team-boss wave row giving an id, wave number and time, plus value, goods and times
 * lists.
 */
using UnityEngine;
using System.Collections.Generic;
namespace Config
{
    [System.Serializable]
    public class CfgTeamBossWave
    {
        public int id;
        public int wave;
        public int time;
        public List<DungeonAwardValue> value;
        public List<DungeonTimeGoods> goods;
        public List<DungeonTimeTimes> times;
    }
}
