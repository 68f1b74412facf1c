/// <summary>
/// Message codes; each value is the [Cmd] code (src/NetProtocol) of the message its name points at.
/// </summary>
public enum MSG_ID
{
    BAG_NOT_ENOUGH = 201,
    MSG_S2C_MAP_FLAG_SYN = 12503,
    MSG_S2C_MAP_FLAG_UPDATE = 12504,
    MSG_S2C_MINE_LAST_REFRESH_INFO = 12019,
    VIP_NO_REWARD = 0,
}
