namespace NetProtocol
{
    /// <summary>
    /// Message codes; each value is the [Cmd] code (src/NetProtocol) of the message its name points at.
    /// </summary>
    public enum AdventureMessage
    {
        GS_ADVENTURE_QUERY_ALL_RESP = 32050,
    }
}
