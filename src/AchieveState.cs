/// <summary>
/// Activity-level state of a feed-back reward stage (a_state of MountActivityInfo), on the scale
/// of MountManager.ACT_STATUS: 2 running, 3 ended but still shown (FeedBackActivityLogic),
/// 4 expired; 5 marks a stage that can no longer be achieved.
/// </summary>
public enum AchieveState
{
    AS_OVERDUE = 4,
    AS_HAS_ACHIEVED = 5,
}
