/// <summary>Reward states of timed activities (claimable sorts first, then not yet claimable).</summary>
public static class ConstDefine
{
    public enum TimeActivityRewardStatus
    {
        STATUS_CANT_REWARD = 0,
        STATUS_CAN_REWARD = 1,
        STATUS_CAN_NOT_REWARD = 0
    }
}
