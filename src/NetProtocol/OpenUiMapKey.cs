namespace NetProtocol
{
    /// <summary>Ids the task shortcuts use for panels and task kinds; the task kinds are TaskShotcutInfoPos'.</summary>
    public enum OpenUiMapKey
    {
        GuildTask = (int)global::TaskShotcutInfoPos.TASK_EX_TYPE_DAILY,
        GuildRollTask = (int)global::TaskShotcutInfoPos.TASK_TYPE_DAY,
        OfferTask = (int)global::FunctionOpenConst.FUNCTION_OPEN_ID_WANTED,
        DailyActivity = 65,
        RewardTask = 1,
        Treasure_map = (int)global::TaskShotcutInfoPos.TASK_EX_TYPE_TREASURE
    }
}
