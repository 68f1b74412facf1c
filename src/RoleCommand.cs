/*
 * Command that fetches the RoleProxy from the facade and switches on the notification type; every
 * type reaches the empty default branch.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class RoleCommand : SimpleCommand
{
    public new static string NAME = "RoleCommand";

    public override void Execute(INotification notification)
    {
        RoleProxy roleProxy = Facade.RetrieveProxy(RoleProxy.NAME) as RoleProxy;

        switch (notification.Type)
        {
            default:
                break;
        }
    }
}
