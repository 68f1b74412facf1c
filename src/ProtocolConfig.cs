/// <summary>
/// Team message codes (each value is the [Cmd] code of the message it names) and their result code.
/// </summary>
public static class ProtocolConfig
{
    public enum ServerMsgId
    {
        PlayerImageQueryResp = 13003,
        PlayerGetOtherPlayerInfoReq = 13004,
        PlayerGetOtherPlayerInfoResp = 13004,
        PlayerTeamInfoReq = 13020,
        PlayerTeamInfoResp = 13020,
        PlayerTeamMembersResp = 13021,
        PlayerRandomJoinResp = 13023,
        PlayerCreateTeamResp = 13024,
        PlayerAppointTeamerResp = 13029,
        PlayerKickTeamResp = 13030,
        PlayerQuitTeamReq = 13031,
        NearbyPlayerTeamInfoResp = 13034,
        PlayerScenePositionResp = 13035,
        PlayerTeamMemberHpUpdateResp = 13112,
        PlayerTeamMemberPosUpdateResp = 13113,
        TeamConveneReq = 13360,
        TeamConveneResp = 13360,
        TeamConveneReplyReq = 13363,
        DungeonTeamInfoResp = 13400,
        NearbyPlayerResp = 13402,
        DungeonTeamStartReq = 13403,
    }

    public enum ErrorCode
    {
        ReturnSuccess = 0,
    }
}
