/// <summary>
/// The task status values (TaskInfo.status) by the names the task views use; the values are
/// TaskManager.TaskState's, and 4 is a task already finished (TaskManager guides no task in
/// status 4). Constants rather than an enum, because the views switch on the raw status.
/// </summary>
public static class TaskStatus
{
    public const int NORMAL = (int)TaskManager.TaskState.UNDO;
    public const int ACCEPT = (int)TaskManager.TaskState.UNDO;
    public const int TASK_STATUS_ACCESS = (int)TaskManager.TaskState.UNDO;
    public const int DOING = (int)TaskManager.TaskState.INPROGRESS;
    public const int DELIVERY = (int)TaskManager.TaskState.INPROGRESS;
    public const int TASK_STATUS_ACCEPT = (int)TaskManager.TaskState.INPROGRESS;
    public const int COMPLETE = (int)TaskManager.TaskState.REWARD;
    public const int DONE = (int)TaskManager.TaskState.REWARD;
    public const int TASK_STATUS_FINISH = (int)TaskManager.TaskState.REWARD;
    public const int FAILED = (int)TaskManager.TaskState.LOCKED;
    public const int COMPLETE_WITHOUT_MINUS = 4;
    /// <summary>An offer task already taken today; no caller shows its number, so it follows the finished state.</summary>
    public const int NORMAL_ALREAD_TAKE = 5;
}
