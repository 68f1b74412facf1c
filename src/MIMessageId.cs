/// <summary>
/// Message codes; each value is the [Cmd] code (src/NetProtocol) of the message its name points at.
/// </summary>
public enum MIMessageId
{
    ActiveOpenServerCfgGetReq = 20002,
    ActiveOpenServerCfgGetResp = 20002,
    ActiveOpenServerDataGetReq = 20000,
    ActiveOpenServerDataGetResp = 20000,
    ActiveOpenServerDataUpdateResp = 20001,
    BossMapStateResp = 12604,
    KillSepcialBossActivityInfoResp = 26021,
    LoginSevenResp = 13406,
    OnlineRewardInfoReq = 13100,
    OnlineRewardInfoResp = 13100,
    WifiRewardGetResp = 13103,
    WifiRewardInfoReq = 13102,
    WifiRewardInfoResp = 13102,
}
