/*
 * Routes daily-activity notifications by type to the registered DailyActivityProxy, casting the
 * body to the matching request: TAKE_ITEM claims a login reward, TAKE_ONLINE_ITEM an online
 * reward, and other types do nothing.
 */
using System;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using NetProtocol;

public class DailyActivityCommand : SimpleCommand
{
    public static string NAME = "DailyActivityCommand";
    public override void Execute(INotification notification)
    {
        DailyActivityProxy proxy = (DailyActivityProxy)Facade.RetrieveProxy(DailyActivityProxy.NAME);
        switch (notification.Type)
        {
            case DailyActivityNotes.TAKE_ITEM:
                proxy.takeItem((PlayerLoginRewardReq)(notification.Body));
                break;
            case DailyActivityNotes.TAKE_ONLINE_ITEM:
                proxy.takeOnlineItem((OnlineRewardGetReq)(notification.Body));
                break;
        }
    }
}
