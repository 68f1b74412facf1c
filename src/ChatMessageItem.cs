using System;
using PrireLin.Managers;
using PureMVC.Patterns;
using UnityEngine;

/// <summary>
/// One message in the chat panel list: sender line, text and, for other players' lines, a button
/// that opens the sender's details.
/// </summary>
public class ChatMessageItem : BaseMsgItem
{
    /// <summary>Client id of the message shown (ChatData.ChatID).</summary>
    public long chatId;

    /// <summary>Colour tag of the sender line; null uses the default.</summary>
    public string headerColor;

    public UIButton btnCheckPlayer;

    /// <summary>Shows the time of a message sent a minute or more after the one before it.</summary>
    public UILabel timeLabel;

    private const long TIME_GAP = 60000;

    public void SetData(ChatData data, long lastMessageTime)
    {
        chatId = data.ChatID;
        SetData(data.ChatInfo);

        ChatParams para = new ChatParams(data.isTipsChat ? data.title : null, null, headerColor, contentColor);
        if (title != null)
        {
            title.SetContents(data.ChatInfo, para, false);
        }
        if (content != null)
        {
            content.SetContents(data.ChatInfo, para, title == null);
        }

        if (timeLabel != null)
        {
            bool showTime = data.ChatInfo.time > 0 && data.ChatInfo.time - lastMessageTime >= TIME_GAP;
            timeLabel.gameObject.SetActive(showTime);
            if (showTime)
            {
                DateTime at = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(data.ChatInfo.time).ToLocalTime();
                timeLabel.text = at.ToString("HH:mm");
            }
        }

        if (btnCheckPlayer != null)
        {
            Pool.GetComponent<UIEventListener>(btnCheckPlayer).onClick = OnClickCheckPlayer;
        }
    }

    private void OnClickCheckPlayer(GameObject go)
    {
        if (chatInfo == null || chatInfo.talk_player_id == 0 || chatInfo.talk_player_id == PlayerManager.me.id)
        {
            return;
        }
        Facade.Instance.SendNotification(CheckPlayerNotes.CHECKPLAYER_REQ_TARGET_DATA, chatInfo.talk_player_id);
    }
}
