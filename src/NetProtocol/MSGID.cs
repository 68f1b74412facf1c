namespace NetProtocol
{
    /// <summary>
    /// Message codes; each value is the [Cmd] code (src/NetProtocol) of the message its name points at.
    /// </summary>
    public static class MSGID
    {
        public const int CSSetLongitudeLatitudeReq = 13385;
    }
}
