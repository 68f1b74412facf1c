/*
 * Collects the values shown in an item tooltip: the item and its config, bind state, power, luck,
 * suit counts and two lists of property lines. AddPro puts lines into nProEx when type is 0 and
 * into nProPk for any other type. SortPro orders only nProEx, by ascending weight, so nProPk keeps
 * its insertion order.
 */
using System;
using System.Collections.Generic;

public class TipsExData
    {
        public int zhulingLevel;
        public int maxzhulingLevel;
        public List<TipPro> nProEx = new List<TipPro>();
        public List<TipPro> nProPk = new List<TipPro>();
        public InvGameItem nItem;
        public bool isBind;
        public int ItemPower;
        public int luck;
        public int toubao;
        public int qiangHualv;
        public bool isEquip;
        public int suitTotal;
        public int suitNum;
        public Config.Goodscfg gCfg;
        public void SortPro() {
            // The weight difference gives an ascending order: weights 30, 10, 20 become 10, 20,
            // 30.
            nProEx.Sort((e1, e2)=>e1.nw-e2.nw);

        }

        public void AddPro(string key, string dec,string decEx, int w,Int32 type = 0, List<ItemManager.ItemProperty> list=null) {
            if (type==0){
                nProEx.Add(new TipPro(key, dec,decEx, w,list));
            }else{
                nProPk.Add(new TipPro(key, dec,decEx,w, list));
            }

        }
        /// <summary>
        /// One property line of a tooltip: the weight used for sorting, the key, two description
        /// texts and an optional list of item properties.
        /// </summary>
        public class TipPro
        {
            public int nw;
            public string ndec;
            public string nkey;
            public string nDecEx;
            public List<ItemManager.ItemProperty> properties;
            public TipPro(string key, string dec, string decEx, int w, List<ItemManager.ItemProperty> properties = null) {
                nw = w;
                ndec = dec;
                nkey = key;
                nDecEx = decEx;
                this.properties = properties;
            }
        }
    }
