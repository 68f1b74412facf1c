namespace NetProtocol
{
    /// <summary>
    /// Message codes; each value is the [Cmd] code (src/NetProtocol) of the message its name points at.
    /// </summary>
    public enum MessageType
    {
        GUILD_DUNGEONS_RESET_TIMES_REQ = 32072,
        GUILD_RED_ENVOLOPE_GET_REQ = 40079,
    }
}
