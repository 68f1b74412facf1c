/*
 * Serializable row pairing a damVal threshold with a list of award entries.
 */
using UnityEngine;
using System.Collections.Generic;
namespace Config
{
    [System.Serializable]
    public class CfgWorldBossDamageAward
    {
        public int damVal;
        public List<AdventureAwardNum> damAward;
    }
}
