/*
 * Unity asset of stone suit rows: each row has a suitId, a list of suit attributes to show, and an
 * integer list of equipment ids.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Config
{
    [System.Serializable]
    public class CfgStoneSuit
    {
        public int suitId;
        public List<SuiltShowAttr> clientSuitProperty;
        public List<int> suitEquipList;
    }

    public class CfgStoneSuitTbl : ScriptableObject
    {
        public List<CfgStoneSuit> data;
    }
}
