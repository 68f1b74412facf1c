/*
 * Routes chat notifications to ChatProxy. Each notification Type names one proxy action, and the
 * Body is cast to that action's argument type. Any unknown Type is ignored.
 */
using PrireLin.Managers;
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System;
using UnityEngine;

/// <summary>
/// 聊天框文本数据缓存处理
/// </summary>
public class ChatCommand : SimpleCommand
{
    public static string NAME = "ChatCommand";

   
    public override void Execute(INotification notification)
    {
        ChatProxy proxy = Facade.RetrieveProxy(ChatProxy.NAME) as ChatProxy;
        switch (notification.Type)
        {
            case "SEND_MSG_REQ":
                // `as` casts give null when the Body has another type. That null is passed on to
                // the proxy.
                proxy.SendMsg(notification.Body as SendChatMSG);
                break;
            case "SEND_SOUND_SPEECH":
                proxy.SendFakeSoundSpeech(notification.Body as ChatResp);
                break;
            case "SENT_GM":
                proxy.SentGM(notification.Body as string);
                break;
            case "GET_SOUND_DATA":
                // Unboxing throws if the Body is null or not a boxed int.
                proxy.GetSoundData((int)notification.Body);
                break;
            default:
                break;
        }
    }
}
