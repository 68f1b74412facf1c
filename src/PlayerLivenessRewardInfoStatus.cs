/// <summary>State of a liveness (vitality) reward.</summary>
public enum PlayerLivenessRewardInfoStatus
{
    STATUS_CANT_UPDATA = 0,
    STATUS_CAN_UPDATA = 1
}
