using PureMVC.Patterns;
using UnityEngine;

/// <summary>
/// The HUD bubble that tells of a new private message; clicking it opens the private chat with
/// the sender and hides the bubble.
/// </summary>
public class ChatMessageTips : MonoBehaviour
{
    public UILabel txtName;

    public UIButton btnOpen;

    private ChatData _data;

    void Start()
    {
        Pool.GetComponent<UIEventListener>(btnOpen != null ? btnOpen.gameObject : gameObject).onClick = OnClickOpen;
    }

    public void SetData(ChatData data)
    {
        _data = data;
        if (txtName != null && data != null && data.ChatInfo != null)
        {
            txtName.text = data.ChatInfo.talk_player_name;
        }
    }

    private void OnClickOpen(GameObject go)
    {
        gameObject.SetActive(false);
        if (_data == null || _data.ChatInfo == null)
        {
            return;
        }
        ChatPrivateOBJ obj = new ChatPrivateOBJ();
        obj.playerID = _data.ChatInfo.talk_player_id;
        obj.playerName = _data.ChatInfo.talk_player_name;
        obj.playerVIP = _data.ChatInfo.vip;
        obj.message = string.Empty;
        Facade.Instance.SendNotification(ChatNotes.CHAT_PRIVATE, obj);
    }
}
