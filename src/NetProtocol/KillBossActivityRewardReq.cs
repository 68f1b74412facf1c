namespace NetProtocol
{
    /// <summary>
    /// Claims the reward of one stage of a feed-back activity (CommandCode.KILL_BOSS_ACTIVITY_REWARD_REQ).
    /// </summary>
    public class KillBossActivityRewardReq
    {
        public short id;
    }
}
