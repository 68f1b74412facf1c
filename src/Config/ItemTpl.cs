/*
 * Serialized ScriptableObject asset holding item templates: each InvBaseItem carries display data,
 * trade, class and level limits, overlap and suit fields, and a stats list, and works out its
 * display colour from quality.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Config
{
    public class ItemTpl : ScriptableObject
    {
        public List<InvBaseItem> tpls;
    }

    [Serializable]
    public class InvBaseItem
    {
        public int itemid = 0;
        public string name;
        public string description;
        public GameObject attachment = null;
        public int quality = 0;
        public UIAtlas iconAtlas;
        public int type = 0;
        public int subtype = 0;
        public int sell_price = 0;
        public int bindState = 0;
        public int sellable = 0;
        public int job = 0;
        public int sex = 0;
        public int level = 0;
        public int expiretime;
        public int maxoverlap;
        public int suitid;
        public Color mcolor = Color.white;
        /// <summary>
        /// The getter writes mcolor before returning it, so reading color also changes that
        /// serialized field: quality 2 stores and returns blue. Quality outside 0 to 4, such as 7,
        /// matches no case, so whatever mcolor last held is returned.
        /// </summary>
        public Color color
        {
            get
            {
                switch (quality)
                {
                    case 0:
                        mcolor = Color.white;
                        break;
                    case 1:
                        mcolor = Color.green;
                        break;
                    case 2:
                        mcolor = Color.blue;
                        break;
                    case 3:
                        mcolor = Color.magenta;
                        break;
                    case 4:
                        mcolor = Color.yellow;
                        break;
                }

                return mcolor;
            }
        }
        public string iconName = string.Empty;
        public List<InvStat> stats = new List<InvStat>();
    }
}
