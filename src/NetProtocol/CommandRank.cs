using PrireLin.Net.Protocol;

namespace NetProtocol
{
    /// <summary>
    /// 帮派排行
    /// </summary>
    [Cmd(45000, typeof(RankGuildLevelResp), typeof(RankGuildLevelReq), "帮派排行")]
    class RankGuildLevelRespCommand : Command
    {

    }

    /// <summary>
    /// 战力排行
    /// </summary>
    [Cmd(45001, typeof(RankPowerResp), typeof(RankPowerReq), "战力排行")]
    class RankPowerRespCommand : Command
    {

    }

    /// <summary>
    /// 排行
    /// </summary>
    [Cmd(45002, typeof(NotExistResponse), typeof(RankPowerByPcReq), "排行")]
    class RankPowerByPcReqCommand : Command
    {

    }
}
