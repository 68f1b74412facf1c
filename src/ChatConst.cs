/// <summary>
/// Chat note names used outside the chat feature.
/// </summary>
public class ChatConst
{
    public const string CHAT_SHOW_GOODS = ChatNotes.CHAT_SHOW_GOODS;
}
