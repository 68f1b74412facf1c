/*
 * A shortcut chat line. AddMsg stores the chat info, builds display parameters, and has the
 * content widget render and lay out the message. Clear destroys the content object.
 */
using UnityEngine;

public class ShotcutMsgItem : BaseMsgItem
{
    public void Clear()
    {
        GameObject.Destroy(content);
    }

    public void AddMsg(ChatData chatData)
    {
        NetProtocol.RespChatInfo chat_info = chatData.ChatInfo;
        SetData(chat_info);

        ChatParams para;
        // Tips messages show their title in a highlight colour; other messages have no title. Both
        // kinds use white text with a 1,1 outline offset.
        if (chatData.isTipsChat)
        {
            para = new ChatParams(chatData.title, ColorConst.colorString07, null, "[ffffff]");
        }
        else
        {
            para = new ChatParams(null, null, null, "[ffffff]");
        }
        para.outlineDistance = new Vector2(1, 1);
        content.SetContents(chatData.ChatInfo, para, false);
        content.Reposition();
    }
}
