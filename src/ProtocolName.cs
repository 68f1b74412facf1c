/// <summary>
/// Message codes; each value is the [Cmd] code (src/NetProtocol) of the message its name points at.
/// </summary>
public enum ProtocolName
{
    NET_PLAYER_RESPOND_INVITE_REQ = 13026,
    NET_REQUEST_RECHARGE_ORDER_REQ = 13005,
}
