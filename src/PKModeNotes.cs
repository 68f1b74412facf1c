/// <summary>
/// String constants used as notification types for PK mode.
/// </summary>
public class PKModeNotes
{
    //PK模式更改
    public const string PKMODE_CHANGE_MODE = "PKMODE_CHANGE_MODE";

    //刷新PKIcon
    public const string PKMODE_REFLESH_ICON = "PKMODE_REFLESH_ICON";


    public const string PKMODE_SHOW_COUNTER = "PKMODE_SHOW_COUNTER";
}
