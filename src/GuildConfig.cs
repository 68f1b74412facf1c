/*
 * Holds the guild member position enum: none is 0, and Leader through Member are 1 to 4.
 */
using UnityEngine;

public class GuildConfig
{
    public enum MemberPosition 
    {
        none = 0,
        Leader = 1, // 会长
        ViceLeader = 2,// 副会长
        GroupLeader = 3, // 小组长
        Member = 4 //成员
    }
}
