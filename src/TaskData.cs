/// <summary>
/// Task-side constants shared with the escort feature.
/// </summary>
public class TaskData
{
    /// <summary>
    /// Escort kinds as CfgSingleEscort.type gives them. The daily ones share the task tracker's
    /// daily-escort tab numbers (EscortManager.GuildToTarget selects tab 6 for Daily and 7 for
    /// DailyInfo); Single is the plain escort task.
    /// </summary>
    public static class SingleEscortType
    {
        public const int Single = 1;
        public const int Daily = TaskShotcutInfoPos.TASK_EX_TYPE_DAILY_ESCORT_COMMON;
        public const int DailyInfo = TaskShotcutInfoPos.TASK_EX_TYPE_DAILY_ESCORT_INFO;
    }
}
