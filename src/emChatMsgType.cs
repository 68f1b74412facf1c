/// <summary>Kinds of chat message content.</summary>
public enum emChatMsgType
{
    EMCMT_TEXT = 0
}
