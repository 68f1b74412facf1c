/// <summary>
/// Notes of the task process: SHOW_TASK_PANEL opens the task panel on the tab given as body
/// (TaskMediator lists SHOW_TASK_PANEL).
/// </summary>
public class TaskProcessCommand
{
    public const string SHOW_TASK_PANEL = "SHOW_TASK_PANEL";
}
