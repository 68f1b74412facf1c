using NetProtocol;

/// <summary>
/// One chat line as the chat views keep it: the message as received plus a client-side id.
/// ChatID grows with every line created, so ordering by id is ordering by arrival.
/// </summary>
public class ChatData
{
    private static long _nextChatID = 0;

    /// <summary>Client-side id, unique and increasing (the views key their items by it).</summary>
    public long ChatID;

    public RespChatInfo ChatInfo;

    /// <summary>True for a system tip turned into a chat line; title is then its heading.</summary>
    public bool isTipsChat;

    public string title;

    public static ChatData CreateChatData(RespChatInfo info)
    {
        ChatData data = new ChatData();
        data.ChatID = ++_nextChatID;
        data.ChatInfo = info;
        return data;
    }
}
