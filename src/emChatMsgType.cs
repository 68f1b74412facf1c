/// <summary>Kinds of chat message content: text lines are content_type 2 (SendChatMSG.ContentType.Text); other values are voice clips.</summary>
public enum emChatMsgType
{
    EMCMT_TEXT = (int)SendChatMSG.ContentType.Text
}
