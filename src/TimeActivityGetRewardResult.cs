/// <summary>
/// Status of a timed-activity reward row (TimeActivityReward.status): 1 can be claimed, 2
/// claimed, 3 expired; the claimable value is TimeActivityUnitState.Efficacious.
/// </summary>
public enum TimeActivityGetRewardResult
{
    Success = TimeActivityUnitState.Efficacious,
    GetedReward = 2,
    TimeOver = 3
}
