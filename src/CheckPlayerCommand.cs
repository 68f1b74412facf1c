/*
 * Forwards check-player requests to the registered CheckPlayerProxy. The notification Type chooses
 * the request, and the Body is passed through as the message. Types other than the two request
 * types are ignored.
 */
using System;
using PureMVC.Patterns;
using PureMVC.Interfaces;

public class CheckPlayerCommand : SimpleCommand
{
    public static string NAME = "CheckPlayerCommand";
    public override void Execute(INotification notification)
    {
        CheckPlayerProxy pro = Facade.RetrieveProxy(CheckPlayerProxy.NAME) as CheckPlayerProxy;
        switch (notification.Type)
        {
            case CheckPlayerNotes.CHECKPLAYER_REQ_EQUIP_LIST:
                pro.ReqOtherPlayerEquipList(notification.Body);
                break;
            case CheckPlayerNotes.CHECKPLAYER_REQ_OTHER_ALL_INFO:
                pro.ReqOtherPlayerAllInfo(notification.Body);
                break;
        }
    }
}
