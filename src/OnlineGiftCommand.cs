/*
 * Routes by notification Type, not Name: ONLINE_PANEL_INFO_REQ asks OnlineGiftProxy for panel
 * info, ONLINE_GET_REWARD asks it for the reward, and other types do nothing.
 */
using System;
using PureMVC.Patterns;
using PureMVC.Interfaces;

public class OnlineGiftCommand : SimpleCommand {
    public static string NAME = "OnlineGiftCommand";
    public OnlineGiftCommand() { }

    public override void Execute(INotification notification) {
        var proxy = Facade.RetrieveProxy(OnlineGiftProxy.NAME) as OnlineGiftProxy;
        switch (notification.Type) {
            case OnlineGiftNotes.ONLINE_PANEL_INFO_REQ:
                proxy.GetPanelInfo();
                break;
            case OnlineGiftNotes.ONLINE_GET_REWARD:
                proxy.GetReward();
                break;
        }
    }
}
