/*
 * Unity asset of cell-buying rows, each giving a vipLv, a buy count, a list of currency costs and
 * a cell total.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Config
{
    [System.Serializable]
    public class Cellbuycfg
    {
        public int vipLv;
        public int buyNum;
        public List<CurrnecyList> buyGold;
        public int totalCell;
    }

    public class CellbuycfgTbl : ScriptableObject
    {
        public List<Cellbuycfg> data;
    }
}
