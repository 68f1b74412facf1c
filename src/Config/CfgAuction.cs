/*
 * Serializable auction category row holding a type and subType with display names, typeNo and
 * subTypeNo numbers, career and goods-type limit lists, and table-head entries.
 */
using UnityEngine;
using System.Collections.Generic;
namespace Config
{
    [System.Serializable]
    public class CfgAuction
    {
        public int type;
        public string typeName;
        public int subType;
        public string subTypeName;
        public List<int> careerLimit;
        public List<int> goodsTypeLimit;
        public int typeNo;
        public int subTypeNo;
        public List<AuctionTableHead> tableHead;
    }
}
