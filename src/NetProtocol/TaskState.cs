namespace NetProtocol
{
    /// <summary>The server's task status (TaskInfo.status) by its protocol names; the values are TaskManager.TaskState's.</summary>
    public enum TaskState
    {
        TaskStateNone = (int)global::TaskManager.TaskState.UNDO,
        TaskStateReceived = (int)global::TaskManager.TaskState.INPROGRESS,
        TaskStateComplete = (int)global::TaskManager.TaskState.REWARD,
        TaskStateInvalid = (int)global::TaskManager.TaskState.LOCKED
    }
}
