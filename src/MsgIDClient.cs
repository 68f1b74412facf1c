/// <summary>
/// Message codes; each value is the [Cmd] code (src/NetProtocol) of the message its name points at.
/// </summary>
public enum MsgIDClient
{
    GOODS_REQUEST_ITEM_NO_REQ = 61004,
    GOODS_REQUEST_ITEM_NO_RESP = 61004,
}
