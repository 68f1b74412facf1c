/*
 * Serializable shop goods row tying a shopGoodsId to a shopId. It adds buy and show conditions, a
 * number limit, prices, a discount, shelf times and a position.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Config
{
    [System.Serializable]
    public class CfgNewShopGoods
    {
        public int no;
        public int shopGoodsId;
        public int shopId;
        public int refreshType;
        public string name;
        public NewShopGoods goods;
        public List<ShopBuyOrShow> buyCond;
        public List<ShopBuyOrShow> showCond;
        public BuyNumberLimit numberLimit;
        public List<ShopPrice> price;
        public int discount;
        public ShopShowTime shelvesTime;
        public ShopShowTime offShelvesTime;
        public int position;
        public int ratio;
        public string desc;
        public int isShowDiscountHint;
    }

    /// <summary>
    /// Only a key and a number; what the key selects is decided wherever the limit is checked.
    /// </summary>
    [System.Serializable]
    public class BuyNumberLimit
    {
        public int key;
        public int number;
    }
}
