/*
 * Routes PureMVC notifications by their Type string to matching ChatProxy calls, passing the
 * notification Body cast to the type each call takes. A Type not matched by any case does nothing.
 */
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;

/// <summary>
/// 成就系统相关消息的命令类
/// </summary>
public class AchievementCommand : SimpleCommand
{
    public static string NAME = "AchievementCommand";

    public override void Execute(INotification notification)
    {
        ChatProxy proxy = Facade.RetrieveProxy(ChatProxy.NAME) as ChatProxy;
        // Only the Type string selects the case. For GET_SOUND_DATA the Body is unboxed to int, so
        // a Body of any other type throws InvalidCastException.
        switch (notification.Type)
        {
            case "SEND_MSG_REQ":
                proxy.SendMsg(notification.Body as SendChatMSG);
                break;
            case "SEND_SOUND_SPEECH":
                proxy.SendFakeSoundSpeech(notification.Body as ChatResp);
                break;
            case "SENT_GM":
                proxy.SentGM(notification.Body as string);
                break;
            case "GET_SOUND_DATA":
                proxy.GetSoundData((int)notification.Body);
                break;
        }
    }
}
