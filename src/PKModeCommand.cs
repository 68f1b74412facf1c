/*
 * Handles PK mode notifications: it fetches the registered PKModeProxy and, for the change-mode
 * type only, passes the notification body to it. Other types do nothing.
 */
using System;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using NetProtocol;

public class PKModeCommand : SimpleCommand
{
    public static string NAME = "PKModeCommand";

    public override void Execute(INotification notification)
    {
        PKModeProxy PKModeProxy = Facade.RetrieveProxy(PKModeProxy.NAME) as PKModeProxy;
        switch (notification.Type)
        {
            case PKModeNotes.PKMODE_CHANGE_MODE:
                PKModeProxy.ChangePKMode(notification.Body);
                break;
        }
    }
}
