/// <summary>Auto-attack kinds and the accepted task state (TaskManager.TaskState's INPROGRESS).</summary>
public static class Define
{
    public enum AutoAttackType
    {
        auto = 0,
        mainLine = 1,
        both = 2
    }

    public enum TASK_STAUTS
    {
        ACCEPT = (int)TaskManager.TaskState.INPROGRESS
    }
}
