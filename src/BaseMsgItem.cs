using NetProtocol;
using UnityEngine;

/// <summary>
/// Base of the views that show one chat message: a title layout (sender) and a content layout
/// (text), with the colour tag the content is written in.
/// </summary>
public class BaseMsgItem : MonoBehaviour
{
    public ChatMessageLayout title;

    public ChatMessageLayout content;

    /// <summary>Colour tag of the message text, e.g. "[000000]".</summary>
    public string contentColor;

    protected RespChatInfo chatInfo;

    public void SetData(RespChatInfo info)
    {
        chatInfo = info;
    }
}
