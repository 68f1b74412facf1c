/// <summary>
/// 坐骑系统
/// </summary>
public class NewRideNotes
{
    /// <summary>
    /// Names that NewRideMediator handles, such as this one, are sent as the notification name.
    /// Values used as a type, like MOUNT_GET_INFO, are sent under NewRideCommand.NAME and picked
    /// out by its switch.
    /// </summary>
    public const string MOUNT_SHOW_PANEL = "NEW_MOUNT_SHOW_PANEL";

    public const string MOUNT_OPEN_PANEL = "NEW_MOUNT_OPEN_PANEL";
    //信息
    public const string MOUNT_GET_INFO = "NEW_MOUNT_GET_INFO";


    /// <summary>
    /// This and MOUNT_UP_DOWN_COMP carry replies that the mediator acts on.
    /// </summary>
    public const string MOUNT_GET_INFO_COMP = "NEW_MOUNT_GET_INFO_COMP";
    //坐骑状态
    public const string MOUNT_UP_DOWN_WILL = "NEW_MOUNT_UP_DOWN_WILL";
    public const string NEW_MOUNT_UP_DOWN_REAL = "NEW_MOUNT_UP_DOWN_REAL";
    public const string MOUNT_UP_DOWN_COMP = "NEW_MOUNT_UP_DOWN_COMP";
    //坐骑培养
    public const string MOUNT_PRACTICE = "NEW_MOUNT_PRACTICE";
    public const string MOUNT_PRACTICE_COMP = "NEW_MOUNT_PRACTICE_COMP";
    //坐骑点击培养
    public const string MOUNT_CLICK_UP = "NEW_MOUNT_CLICK_UP";
    public const string MOUNT_CLICK_UP_COMP = "NEW_MOUNT_CLICK_UP_COMP";
    //技能
    public const string MOUNT_SKILL_SENT = "MOUNT_SKILL_SENT";
    public const string MOUNT_SKILL_UP = "MOUNT_SKILL_UP";
}
