namespace NetProtocol
{
    /// <summary>
    /// Message codes; each value is the [Cmd] code (src/NetProtocol) of the message its name points at.
    /// </summary>
    public enum CPPacketType
    {
        CPPACKET_MOUNT_FASHION_RIDE = 20062,
        CPPACKET_MOUNT_UP_AND_DOWN = 26003,
    }
}
