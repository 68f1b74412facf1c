/*
 * Holds CfgInnerExchange rows in one list on a Unity ScriptableObject asset.
 */
using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;

namespace Config 
{
    public class InnerExchangeDataTbl : UnityEngine.ScriptableObject
    {
        public List<CfgInnerExchange> data;
    }
}
