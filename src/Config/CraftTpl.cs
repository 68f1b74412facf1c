/*
 * Serialized ScriptableObject asset listing crafting recipes: each entry names an output item and
 * count, a money type and amount, three item-cost id/count slots, and a probability value.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Config
{
    public class CraftTpl : ScriptableObject
    {
        public List<CraftTplBase> tpls;
    }

    [Serializable]
    public class CraftTplBase
    {
        public int id; 
        public int compose_goods_id;
        public int compose_num;
        public int cost_money_type;
        public int cost_money_num;
        public int cost_goods_one_id;
        public int cost_goods_one_num;
        public int cost_goods_two_id;
        public int cost_goods_two_num;
        public int cost_goods_three_id;
        public int cost_goods_three_num;
        public int probability;
    }
}
