/// <summary>
/// 即时消息类型：通知枚举 (所有指令最好都定义在这里，方便查找以及编辑)
/// </summary>
public class InstantMessageNotes {
	// 即时消息通知
	public const string INSTANTMESSAGE_GET_INMESSAGE = "INSTANTMESSAGE_GET_INMESSAGE";
	// 显示的通知
	public const string INSTANTMESSAGE_SHOW_PANEL = "INSTANTMESSAGE_SHOW_PANEL";
	// 刷新面板通知
	public const string INSTANTMESSAGE_REF_PANEL = "INSTANTMESSAGE_REF_PANEL";

	// 添加即时消息列表项通知
	public const string INSTNATMESSAGE_REPLY_MSG = "INSTNATMESSAGE_REPLY_MSG";
	// 移除即时消息列表项通知
	public const string INSTNATMESSAGE_REMOVE_MSG = "INSTNATMESSAGE_REMOVE_MSG";

    /// <summary>
    /// The value string is not the constant's name, so code that sends or matches this note by
    /// literal text must use "FRIENT_RECOMMEND"; the mediator matches it through the constant.
    /// </summary>
    public const string FRIEND_RECOMMEND_SHOW_PANEL = "FRIENT_RECOMMEND";
}
