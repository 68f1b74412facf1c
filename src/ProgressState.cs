/// <summary>Progress of a reward row (p_state); MountActRewardItem claims only while it is 1.</summary>
public enum ProgressState
{
    PS_NOT_ACHIEVED = 0,
    PS_ACHIEVED = 1,
    PS_RECEIVED = 2,
    PS_NOT_STARTED = 3,
    PS_IN_PROGRESS = 4,
    PS_ENDED = 5
}
