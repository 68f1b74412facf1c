namespace NetProtocol
{
    /// <summary>
    /// Claims the reward of one stage of a feed-back activity (CommandCode.WING_ACT_REWARD_REQ).
    /// </summary>
    public class WingActRewardReq
    {
        public short id;
    }
}
