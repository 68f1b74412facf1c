/*
 * Routes instant-message commands to the registered InstantMessageProxy by the notification's Type
 * string: a reply forwards the body to ReplyMsg, a remove forwards it to RemoveMsg, and any other
 * type does nothing.
 */
using System;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using PrireLin.Managers;

/// <summary>
/// 即时消息管理类：处理邀请入队/公会等信息的通知类
/// 1、添加 接收
/// 2、移除 接受
/// </summary>
public class InstantMessageCommand : SimpleCommand{
	public static string NAME = "InstantMessageCommand";
	public override void Execute(INotification notification){

		InstantMessageProxy obj = Facade.RetrieveProxy(InstantMessageProxy.NAME) as InstantMessageProxy;
        switch (notification.Type)
        {
            case InstantMessageNotes.INSTNATMESSAGE_REPLY_MSG:
				obj.ReplyMsg(notification.Body);
                break;
            case InstantMessageNotes.INSTNATMESSAGE_REMOVE_MSG:
				obj.RemoveMsg(notification.Body);
                break;
        }
	}
}
