/// <summary>
/// Message codes; each value is the [Cmd] code (src/NetProtocol) of the message its name points at.
/// </summary>
public enum PROTOCOL
{
    CS_ACQUIRE_TITLE_REQ = 13104,
    CS_EQUIP_TITLE_REQ = 13105,
    CS_PLAYER_CDKEY_REQ = 13085,
    CS_PLAYER_EAT_FOOD = 13200,
    CS_PLAYER_INNER_EXCHANGE_REQ = 13430,
    CS_PLAYER_INNER_UPLV_REQ = 13431,
    CS_PLAYER_LIVENESS_REWARD_REQ = 13084,
    CS_PLAYER_SIGN_PAST_REQ = 13063,
    CS_PLAYER_SIGN_REQ = 13062,
    CS_PLAYER_SIGN_REWARD_REQ = 13064,
}
