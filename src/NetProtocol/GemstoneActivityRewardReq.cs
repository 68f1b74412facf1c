namespace NetProtocol
{
    /// <summary>
    /// Claims the reward of one stage of a feed-back activity (CommandCode.GEMSTONE_ACTIVITY_REWARD_REQ).
    /// </summary>
    public class GemstoneActivityRewardReq
    {
        public short id;
    }
}
