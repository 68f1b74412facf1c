/// <summary>
/// Online gift keys: two command types and one response notification name.
/// </summary>
public class OnlineGiftNotes {
    public const string ONLINE_PANEL_INFO_REQ = "ONLINE_PANEL_INFO_REQ";
    public const string ONLINE_PANEL_INFO_RESP = "ONLINE_PANEL_INFO_RESP";
    public const string ONLINE_GET_REWARD = "ONLINE_GET_REWARD";
}
