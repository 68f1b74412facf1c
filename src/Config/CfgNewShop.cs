/*
 * Serializable shop row with refresh and recharge flags, a maxNum, and currency lists for display.
 * It also holds timed refresh values, paid refresh currencies with prices, a pay limit and a
 * funId.
 */
using UnityEngine;
using System.Collections.Generic;
namespace Config
{
    [System.Serializable]
    public class CfgNewShop
    {
        public int id;
        public string name;
        public string desc;
        public int isRefresh;
        public int isRecharge;
        public int maxNum;
        public List<string> showCurrencys;
        public List<int> timeRefresh;
        public List<string> payRefreshCurrencys;
        public List<int> payPrice;
        public int payMaxTimes;
        public int funId;
    }
}
