/*
 * MonoBehaviour whose only member is a nested enum that tags map positions by kind, with explicit
 * values from zero through five.
 */
using UnityEngine;

public class MapConfig : MonoBehaviour
{
    public enum PositionTag
    {
        //NPC坐标标志
        NPCPosition = 0,
        //安全区坐标标志
        SafePosition = 1,
        //传送点坐标标志
        TransformPosition = 2,
        //出生点坐标标志
        BrithPosition=3,
        //复活坐标
        RebornPosition=4,
        //怪物坐标标识
        MonsterPosition=5
        
    }
}
