namespace NetProtocol
{
    /// <summary>
    /// Message codes; each value is the [Cmd] code (src/NetProtocol) of the message its name points at.
    /// </summary>
    public enum BlessingMessage
    {
        BLESSING_GET_RESP = 16015,
        BLESSING_LIST_RESP = 16024,
    }
}
