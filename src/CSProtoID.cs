/// <summary>
/// Message codes; each value is the [Cmd] code (src/NetProtocol) of the message its name points at.
/// </summary>
public enum CSProtoID
{
    ID_LoginActivityRewardReq = 13370,
    ID_PlayerChangeModeReq = 13012,
    ID_PlayerQuitTeamReq = 13031,
}
