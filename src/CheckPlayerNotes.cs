/// <summary>
/// Notification names for the check-player flow. Two are request types that CheckPlayerCommand
/// switches on, two are reply names the proxy sends, and one is the entry notification the mediator
/// handles.
/// </summary>
public class CheckPlayerNotes
{
    // Command
    public const string CHECKPLAYER_REQ_EQUIP_LIST = "CHECKPLAYER_REQ_EQUIP_LIST";
    public const string CHECKPLAYER_REQ_OTHER_ALL_INFO = "CHECKPLAYER_REQ_OTHER_ALL_INFO";

    // Protocol
    public const string CHECKPLAYER_GET_EQUIP_LIST = "CHECKPLAYER_GET_EQUIP_LIST";
    public const string CHECKPLAYER_GET_OTHER_ALL_INFO = "CHECKPLAYER_GET_OTHER_ALL_INFO";

    // Interest
    public const string CHECKPLAYER_REQ_TARGET_DATA = "CHECKPLAYER_REQ_TARGET_DATA";

}
