/// <summary>
/// What EscortManager.cacheGuildType guides the player to: the daily common or information
/// escort (the values are TaskData.SingleEscortType's, with which it is compared).
/// </summary>
public enum GuildedType
{
    daily_escort_common = TaskData.SingleEscortType.Daily,
    daily_escort_info = TaskData.SingleEscortType.DailyInfo
}
