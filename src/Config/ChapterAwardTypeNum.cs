/*
 * Serializable pair of integers, a type and a num, used as a chapter award entry.
 */
using UnityEngine;
namespace Config
{
    [System.Serializable]
    public class ChapterAwardTypeNum
    {
        public int type;
        public int num;
    }
}
