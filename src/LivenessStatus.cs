/// <summary>
/// Status of a daily liveness task (PlayerLivenessRewardInfo.status): 0 not done, 1 done
/// (RewardManager lights the red point for 1 and counts 1 and 2 as finished); the value is
/// PlayerLivenessRewardInfoStatus.STATUS_CAN_UPDATA's.
/// </summary>
public enum LivenessStatus
{
    DONE = PlayerLivenessRewardInfoStatus.STATUS_CAN_UPDATA
}
