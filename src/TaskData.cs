/// <summary>
/// Task-side constants shared with the escort feature.
/// </summary>
public class TaskData
{
    /// <summary>
    /// Escort kinds as CfgSingleEscort.type gives them: Single is the plain escort task, Daily the
    /// daily common escort's cart (DailyEscortPanel and NpcManager ask for cargos of type 2),
    /// DailyInfo the daily information escort's letter (type 3). EscortManager.GuildToTarget maps
    /// the daily ones to the task tracker's tabs 6 and 7.
    /// </summary>
    public static class SingleEscortType
    {
        public const int Single = 1;
        public const int Daily = 2;
        public const int DailyInfo = 3;
    }
}
