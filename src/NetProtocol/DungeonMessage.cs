namespace NetProtocol
{
    /// <summary>
    /// Message codes; each value is the [Cmd] code (src/NetProtocol) of the message its name points at.
    /// </summary>
    public enum DungeonMessage
    {
        GS_DUNGEON_GUILD_TIME_RESP = 12606,
    }
}
