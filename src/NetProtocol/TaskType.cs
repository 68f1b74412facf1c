namespace NetProtocol
{
    /// <summary>
    /// Task types (TaskInfo.type) by their protocol names; the values are TaskShotcutInfoPos'.
    /// The shortcut view passes them as int keys, so these are int constants.
    /// </summary>
    public static class TaskType
    {
        public const int main_task = global::TaskShotcutInfoPos.TASK_TYPE_MAIN;
        public const int gang_task = global::TaskShotcutInfoPos.TASK_TYPE_DAY;
        public const int offer_task = global::TaskShotcutInfoPos.TASK_TYPE_OFFER;
        public const int side_task = global::TaskShotcutInfoPos.TASK_TYPE_BRANCH;
        public const int day_task = global::TaskShotcutInfoPos.TASK_EX_TYPE_DAILY;
        public const int daily_escort_common = global::TaskShotcutInfoPos.TASK_EX_TYPE_DAILY_ESCORT_COMMON;
        public const int daily_escort_info = global::TaskShotcutInfoPos.TASK_EX_TYPE_DAILY_ESCORT_INFO;
        public const int treasure_map = global::TaskShotcutInfoPos.TASK_EX_TYPE_TREASURE;
    }
}
