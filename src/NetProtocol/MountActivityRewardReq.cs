namespace NetProtocol
{
    /// <summary>
    /// Claims the reward of one stage of a feed-back activity (CommandCode.MOUNT_ACTIVITY_REWARD_REQ).
    /// </summary>
    public class MountActivityRewardReq
    {
        public short id;
    }
}
