/// <summary>The chat notes by the names ChatMediator uses; the values are ChatNotes' and TipsNotes'.</summary>
public static class Notes
{
    /// <summary>
    /// These are const, so they can be switch case labels and their values are compiled into each
    /// use; a note sent under either name matches.
    /// </summary>
    public const string ADD_BBMSG = TipsNotes.ADD_BBMSG;
    /// <summary>
    /// CHAT_PRIVATE through UPDATE_SOUND_MSG_URL keep the ChatNotes member names exactly, so each
    /// can be traced under the same name there.
    /// </summary>
    public const string CHAT_PRIVATE = ChatNotes.CHAT_PRIVATE;
    public const string CHAT_SHOW_BY_GOODS = ChatNotes.CHAT_SHOW_BY_GOODS;
    public const string CHAT_SHOW_GOODS = ChatNotes.CHAT_SHOW_GOODS;
    public const string CHAT_TEAM = ChatNotes.CHAT_TEAM;
    public const string DELETE_MSG = ChatNotes.DELETE_MSG;
    public const string FLUSH_MSG = ChatNotes.FLUSH_MSG;
    public const string GET_CHAT_HISTORY_COMP = ChatNotes.GET_CHAT_HISTORY_COMP;
    public const string GET_MSG = ChatNotes.GET_MSG;
    public const string GET_SOUND_SPEECH = ChatNotes.GET_SOUND_SPEECH;
    public const string SEND_MICRO_MSG = ChatNotes.SEND_MICRO_MSG;
    public const string SEND_MSG = ChatNotes.SEND_MSG;
    public const string SEND_MSG_REQ = ChatNotes.SEND_MSG_REQ;
    public const string SEND_SOUND_SPEECH = ChatNotes.SEND_SOUND_SPEECH;
    public const string SEND_SPEAKER_MSG = ChatNotes.SEND_SPEAKER_MSG;
    public const string SENT_GM = ChatNotes.SENT_GM;
    public const string SHOW_CHANNEL_MSG = ChatNotes.SHOW_CHANNEL_MSG;
    public const string SHOW_MSG_PANEL = ChatNotes.SHOW_MSG_PANEL;
    public const string UPDATE_SOUND_MSG_URL = ChatNotes.UPDATE_SOUND_MSG_URL;
}
