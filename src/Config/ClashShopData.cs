using System.Collections.Generic;
using UnityEngine;

namespace Config
{
    /// <summary>
    /// Unity asset of clash shop rows. Each ClashShopItem gives a rank and a point value for one
    /// ClashShopGoods item, and that item holds id, num and isBind.
    /// </summary>
    public class ClashShopDataTbl : ScriptableObject
    {
        public List<ClashShopItem> data;
    }

    [System.Serializable]
    public class ClashShopItem
    {
        public int id;
        public int rank;
        public int point;
        public ClashShopGoods item;
        public string name;
    }

    [System.Serializable]
    public class ClashShopGoods
    {
        public int id;
        public int num;
        public int isBind;
    }
}
