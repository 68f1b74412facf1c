/// <summary>
/// Message codes; each value is the [Cmd] code (src/NetProtocol) of the message its name points at.
/// </summary>
public enum ProtocolCode
{
    PlayerKickTeam2Resp = 13318,
    PlayerQuitTeam2Resp = 13319,
    PlayerTeam2MembersInfoResp = 13309,
}
