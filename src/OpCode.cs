/// <summary>
/// Message codes; each value is the [Cmd] code (src/NetProtocol) of the message its name points at.
/// </summary>
public enum OpCode
{
    ACTIVE_COMBINATION_RESP = 25003,
    CAMP_BATTEL_BOSS_HP_RESP = 18011,
    CAMP_BATTEL_ENTER_INFO_RESP = 18007,
    CAMP_BATTEL_GATE_HP_RESP = 18016,
    CAMP_BATTEL_GUILD_RANK_RESP = 18010,
    CAMP_BATTEL_MASTER_RESP = 18012,
    CAMP_BATTEL_RESERVE_TIME_RESP = 18017,
    CAMP_STAGE_RESP = 18013,
    GET_ALL_PLAYER_CARD_INFO_RESP = 25001,
    RAISE_STAR_RESP = 25002,
    RANK_POWER_RESP = 45001,
}
