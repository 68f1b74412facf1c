/*
 * Serializable holder for one integer list, openTime, with no Unity dependency.
 */
using System.Collections.Generic;

namespace Config
{
    [System.Serializable]
    public class CfgWorldBossOpen
    {
        public List<int> openTime;
    }
}
