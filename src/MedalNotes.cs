/// <summary>
/// Note names; the two request values double as MedalCommand's notification types.
/// </summary>
public class MedalNotes
{
	public const string SHOW_PANEL = "medal_show_panel";
	public const string UPDATE_PANEL = "medal_update_panel";
	public const string GET_MEDAL_REQ = "get_medal_req";
	public const string UPGRADE_MEDAL_REQ= "upgrade_medal_req";
}
