/*
 * Unity asset whose only field is a serialized list of GemstoneColumnCfg rows.
 */
using UnityEngine;
using System.Collections.Generic;
namespace Config
{
    public class CfgGemstoneColumnTbl : ScriptableObject
    {
        public List<GemstoneColumnCfg> data;    //宝石孔栏位数据
    }
}
