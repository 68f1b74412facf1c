/// <summary>
/// Status of a login reward day (PlayerLoginRewardDataInfo.status): 1 not yet received, 2
/// received (LoginAwardView keeps past days only while they are 1 and counts 2 as taken).
/// </summary>
public enum PlayerLoginRewardDataInfoStatus
{
    PLAYER_LOGIN_REWARD_DATA_INFO_STATUS_HAVE_NOT_RECEIVE_AWARD = 1
}
