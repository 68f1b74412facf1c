/*
 * Serializable replace-cost row giving innerLevel and lv, separate currency and goods cost lists
 * for extend and replace, a renew cost list and a maxNum.
 */
using UnityEngine;
using System.Collections.Generic;
namespace Config
{
    [System.Serializable]
    public class CfgReplace
    {
        public int innerLevel;
        public int lv;
        public List<ReplaceCurrencyCost> extendCurrencyCost;
        public List<ReplaceGoodsCost> extendGoodsCost;
        public List<ReplaceCurrencyCost> replaceCurrencyCost;
        public List<ReplaceGoodsCost> replaceGoodsCost;
        public List<ReplaceCurrencyCost> replaceRenewCost;
        public int maxNum;
    }
}
