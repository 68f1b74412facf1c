/// <summary>
/// Message codes; each value is the [Cmd] code (src/NetProtocol) of the message its name points at.
/// </summary>
public static class ProtoCmdMapping
{
    public enum ProtoCmd
    {
        GOODS_USE_LUCKY_OIL_RESP = 15553,
    }
}
