/// <summary>
/// Message codes; each value is the [Cmd] code (src/NetProtocol) of the message its name points at.
/// </summary>
public enum MessageID
{
    ID_DungeonTeamChangeDungeonReq = 13405,
    ID_PlayerCreateTeamReq = 13024,
    ID_PlayerKickTeam2Req = 13318,
    ID_PlayerTeam2InviteReq = 13314,
}
