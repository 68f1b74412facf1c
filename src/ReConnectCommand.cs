/*
 * PureMVC command for the reconnect module; it fetches ReConnectProxy and switches on the
 * notification type, but every case is empty.
 */
using PrireLin.Managers;

using PureMVC.Patterns;
using PureMVC.Interfaces;

public class ReConnectCommand : SimpleCommand
{
    public static string NAME = "ReConnectCommand";

    public override void Execute(INotification notification)
    {
        ReConnectProxy _proxy = (Facade.RetrieveProxy(ReConnectProxy.NAME) as ReConnectProxy);
        switch (notification.Type)
        {
            case "clicked":
            break;
            default:
            break;
        }
    }
}
