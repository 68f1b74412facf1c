namespace Config
{
    /// <summary>Task types (TaskInfo.type) as TaskManager names them; the values are TaskShotcutInfoPos' (1 main, 2 guild/daily, 3 offer, 4 side; Attach is the side-quest tab).</summary>
    public enum TaskType
    {
        MainLine = (int)global::TaskShotcutInfoPos.TASK_TYPE_MAIN,
        BangHui = (int)global::TaskShotcutInfoPos.TASK_TYPE_DAY,
        TASK_TYPE_OFFER = (int)global::TaskShotcutInfoPos.TASK_TYPE_OFFER,
        SubTask = (int)global::TaskShotcutInfoPos.TASK_TYPE_BRANCH,
        Attach = (int)global::TaskShotcutInfoPos.TASK_TYPE_BRANCH
    }
}
