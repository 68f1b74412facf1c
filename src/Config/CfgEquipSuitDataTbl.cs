/*
 * Unity asset of equipment suit rows: each CfgEquipSuitData has a suitId and num, one attribute
 * block, and lists of skill effects and skill levels.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Config
{
    [System.Serializable]
    public class CfgEquipSuitData
    {
        public int suitId;
        public int num;
        public string desr;
        public NewAttrAddPer attr;
        public List<EffectValue> skillEffect;
        public List<SuitSkillLv> skillLv;
    }

    public class CfgEquipSuitDataTbl : ScriptableObject
    {
        public List<CfgEquipSuitData> data;
    }
}
