/*
 * Shows the latest team chat line in a small frame that fades in with each message and fades out 5
 * s after the last one. Its button opens team chat through a CHAT_TEAM notification.
 */
using UnityEngine;

public class PartyMenberMiniChatView : MonoBehaviour {

    public UIButton MiniChatButton;
    public ChatMessageLayout MessageLayout;
    public TweenAlpha TxtFrameTweenColor;

    public void FirstInit()
    {
        UIEventListener.Get(MiniChatButton.gameObject).onClick = OnClickChatButton;
        HideTxtFrame();
    }

    void OnClickChatButton(GameObject go)
    {
        PureMVC.Patterns.Facade.Instance.SendNotification("CHAT_TEAM", SendChatMSG.ChatType.Team);
    }

    public void PushInfo(NetProtocol.RespChatInfo chatInfo)
    {
        ShowTxtFrame();
        ChatParams param = new ChatParams { channel = string.Empty, contentColor = ColorConst.colorStringC, outlineDistance = Vector2.one, titleColor = ColorConst.colorStringC };
        MessageLayout.SetContents(chatInfo, param, true);

        // Cancelling first restarts the 5 s timer, so each new message extends how long the frame
        // stays visible.
        CancelInvoke("HideTxtFrame");
        Invoke("HideTxtFrame", 5);
    }

    void HideTxtFrame()
    {
        TxtFrameTweenColor.PlayReverse();
    }

    void ShowTxtFrame()
    {
        // Skips replaying the fade-in when alpha is already 0.9 or above.
        if (TxtFrameTweenColor.value >= 0.9f)
            return;

        TxtFrameTweenColor.PlayForward();
    }
}
