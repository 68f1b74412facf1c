namespace NetProtocol
{
    /// <summary>
    /// Message codes; each value is the [Cmd] code (src/NetProtocol) of the message its name points at.
    /// </summary>
    public enum BossMsg
    {
        DUNGEON_GUILD_HOME_REQ = 40058,
        DUNGEON_GUILD_SINGLE_STATE_RESP = 32022,
    }
}
