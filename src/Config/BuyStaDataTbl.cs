/*
 * Unity asset listing StaBuy rows, plus a serializable price pair made of a string value type and
 * an integer.
 */
using UnityEngine;
using System.Collections.Generic;
namespace Config
{
    public class BuyStaDataTbl : ScriptableObject
    {
        public List<StaBuy> data;
    }

    [System.Serializable]
    public class BuyStaPrice
    {
        public string valType;
        public int val;
    }
}
