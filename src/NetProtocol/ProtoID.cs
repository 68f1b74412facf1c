/// <summary>
/// Message codes; each value is the [Cmd] code (src/NetProtocol) of the message its name points at.
/// </summary>
public enum ProtoID
{
    GuildPkActivityInfoResp = 20040,
    TeamworkActReq = 20041,
    TeamworkActResp = 20041,
    TeamworkRewardReq = 20042,
    TimeActivityInfoReq = 20033,
}
