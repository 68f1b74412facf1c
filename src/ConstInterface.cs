/// <summary>Events and notes by the names TaskManager uses; the values are GameEvent's, TaskNotes' and NewVitalityNotes'.</summary>
public static class ConstInterface
{
    public const string ACTIVE_SHOURTCUT_INFO = TaskNotes.ACTIVE_SHOURTCUT_INFO;
    public const string SCENE_ENTERED = GameEvent.SCENE_ENTERED;
    public const string UPDATE_TASK_LIST = TaskNotes.UPDATE_TASK_LIST;
    public const string USER_INPUT = GameEvent.USER_INPUT;
    public const string VITALITY_SHOW_RED = NewVitalityNotes.VITALITY_SHOW_RED;
}
