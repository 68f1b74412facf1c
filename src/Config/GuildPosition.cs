namespace Config
{
    /// <summary>
    /// A guild member's position (GuildMemberInfo.position); a smaller number is a higher rank,
    /// 4 is an ordinary member (ArrangePositionView).
    /// </summary>
    public enum GuildPosition
    {
        Leader = 1,
        Vice_leader = 2,
        Group_leader = 3
    }
}
