/*
 * Looks up MountProxy for a mount notification, but its switch takes no action for any Type value.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;

public class MountCommand : SimpleCommand
{
    public static string NAME = "MountCommand";

    public override void Execute(INotification notification)
    {
        var proxy = Facade.RetrieveProxy(MountProxy.NAME) as MountProxy;
        switch (notification.Type)
        {
            case "":
                break;

            default:

                break;
        }
    }
}
