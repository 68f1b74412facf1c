/*
 * Unity asset whose only field is a serialized list of DungeonPracticeBuy rows.
 */
using UnityEngine;
using System.Collections.Generic;
namespace Config
{
    public class BuyDungeonPracticeDataTbl : ScriptableObject
    {
        public List<DungeonPracticeBuy> data;
    }
}
