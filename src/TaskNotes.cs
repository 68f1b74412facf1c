/// <summary>
/// Holds the string keys for PureMVC notifications and for the EventManager event names that the
/// task screens and TaskProxy send and handle. Senders and handlers match on the string value, not
/// the constant name. Some values differ from their names: TASK_FINISH carries "TALK_FINISH", and
/// SHOW_DAILY_PANEL carries "SHOW_DAILY_TASK_PANEL". Code that sends the raw literal must use these
/// values. TaskProxy passes "ONE_KEY_REWARD" and "UPDATE_DAILY_PANEL" as literals that equal the
/// constants here.
/// </summary>
public class TaskNotes
{
    public const string UPDATE_TASK_LIST = "UPDATE_TASK_LIST";
    public const string ACCEPT_TASK = "ACCEPT_TASK";
    public const string REWARD_TASK_SPEC = "REWARD_TASK_SPEC";

    public const string REWARD_TASK = "REWARD_TASK";
    public const string SHOW_TASK_PANEL = "SHOW_TASK_PANEL";
    public const string CLICK_TASK_ITEM = "CLICK_TASK_ITEM";

    public const string GUIDE_REWARD_TASK = "GUIDE_REWARD_TASK";
    public const string GUIDE_ACCEPT_TASK = "GUIDE_ACCEPT_TASK";
    public const string GUIDE_CONTINUE_TASK = "GUIDE_CONTINUE_TASK";
    public const string SHOW_TASK_DIALOG = "SHOW_TASK_DIALOG";
    public const string TASK_FINISH = "TALK_FINISH";
    public const string UPDATE_SHOURTCUT_INFO = "UPDATE_SHOURTCUT_INFO";
    public const string ACTIVE_SHOURTCUT_INFO = "ACTIVE_SHOURTCUT_INFO";
    public const string SHOW_TASK_DIALOG_TRANSFER = "SHOW_TASK_DIALOG_TRANSFER";
    public const string UPDATE_VITALITY_INFO = "UPDATE_VITALITY_INFO";
    public const string SHOW_BY_BUFFCLICK = "SHOW_BY_BUFFCLICK";
    public const string HIDE_BY_BUFFCLICK = "HIDE_BY_BUFFCLICK";
    public const string SHOW_DAILY_PANEL = "SHOW_DAILY_TASK_PANEL";
    public const string UPDATE_DAILY_PANEL = "UPDATE_DAILY_PANEL";
    public const string ONE_KEY_REWARD = "ONE_KEY_REWARD";
    public const string ADD_DAILY_TASK_TIMES_REQ = "ADD_DAILY_TASK_TIMES_REQ";
    public const string ONE_KEY_FINISH_REQ = "ONE_KEY_FINISH_REQ";
    public const string TASK_TRANSFER_REQ = "TASK_TRANSFER_REQ";
    public const string REFRESH_OFFER_TASK_COLOR = "REFRESH_OFFER_TASK_COLOR";
    public const string OFFER_TASK_STATUS_CHANGE = "OFFER_TASK_STATUS_CHANGE";
    public const string UPDATE_OUT_REDPOINT = "UPDATE_OUT_REDPOINT";
}
