/// <summary>
/// Task status (TaskInfo.status) by the red-point logic's names; the values are
/// TaskManager.TaskState's and TaskStatus's: created (to accept), accepted, targets done (reward),
/// finished (4, TaskStatus.COMPLETE_WITHOUT_MINUS).
/// </summary>
public enum TaskStatusType
{
    CREATE = (int)TaskManager.TaskState.UNDO,
    INIT = (int)TaskManager.TaskState.INPROGRESS,
    DONE = (int)TaskManager.TaskState.REWARD,
    FINISHED = TaskStatus.COMPLETE_WITHOUT_MINUS
}
