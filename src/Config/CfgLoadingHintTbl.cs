/*
 * Unity asset listing loading hints, where each row pairs an integer id with one hint string.
 */
using UnityEngine;
using System.Collections.Generic;
namespace Config
{
    [System.Serializable]
    public class CfgLoadingHint
    {
        public int id;
        public string hint;
    }

    public class CfgLoadingHintTbl : ScriptableObject
    {
        public List<CfgLoadingHint> data;
    }
}
