/*
 * Unity asset whose only field is a serialized list of GemstoneCellMosaicCfg rows.
 */
using UnityEngine;
using System.Collections.Generic;
namespace Config
{
    public class CfgGemstoneCellMosaicTbl : ScriptableObject
    {  
        public List<GemstoneCellMosaicCfg> data;    //宝石孔镶嵌数据
    }
}
