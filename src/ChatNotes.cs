/// <summary>
/// These are the notification names shared by ChatMediator and ChatCommand.
/// </summary>
public class ChatNotes
{
    /// <summary>
    /// 正常发送消息
    /// </summary>
    public const string SEND_MSG_REQ = "SEND_MSG_REQ";

    public const string GET_MSG = "GET_MSG";

    /// <summary>
    /// 全部刷新
    /// </summary>
    public const string FLUSH_MSG = "FLUSH_MSG";

    /// <summary>
    /// 通过主界面发送消息
    /// </summary>
    public const string SEND_MSG = "SEND_MSG";

    public const string SEND_MICRO_MSG = "SEND_MICRO_MSG";

    /// <summary>
    /// 显示聊天面板
    /// </summary>
    public const string SHOW_MSG_PANEL = "SHOW_MSG_PANEL";

    /// <summary>
    /// 更改聊天窗口显示的频道消息
    /// </summary>
    public const string SHOW_CHANNEL_MSG = "SHOW_CHANNEL_MSG";

    /// <summary>
    /// 删除消息
    /// </summary>
    public const string DELETE_MSG = "DELETE_MSG";
    /// <summary>
    /// 发送GM命令
    /// </summary>
    public const string SENT_GM = "SENT_GM";

    /// <summary>
    /// 私聊
    /// </summary>
    public const string CHAT_PRIVATE = "CHAT_PRIVATE";

    public const string CHAT_TEAM = "CHAT_TEAM";

    ///<summary>
    /// 获取录音数据
    ///</summary >
    public const string GET_SOUND_DATA = "GET_SOUND_DATA";

    /// <summary>
    /// 获取语音聊天返回的音频数据
    /// </summary>
    public const string RECEIVE_SOUND_DATA = "RECEIVE_SOUND_DATA";

    public const string GET_CHAT_ITEM_COMP = "GET_CHAT_ITEM_COMP";

    public const string SEND_SPEAKER_MSG = "SEND_SPEAKER_MSG";

    public const string GET_SOUND_SPEECH = "GET_SOUND_SPEECH";

    public const string SEND_SOUND_SPEECH = "SEND_SOUND_SPEECH";

    public const string UPDATE_SOUND_MSG_URL = "UPDATE_SOUND_MSG_URL";
    /// <summary>
    /// 请求历史消息结束后通知聊天称条
    /// </summary>
    public const string GET_CHAT_HISTORY_COMP = "GET_CHAT_HISTORY_COMP";

    /// <summary>
    /// 想聊天框中展示物品
    /// </summary>
    public const string CHAT_SHOW_GOODS = "CHAT_SHOW_GOODS";
    /// <summary>
    /// 展示物品的使用(聊天界面之外的使用)
    /// </summary>
    public const string CHAT_SHOW_BY_GOODS = "CHAT_SHOW_BY_GOODS";


}
