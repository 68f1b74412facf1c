/*
 * Handles the mount-train command: it fetches the registered MountTrainProxy and, when the
 * notification type is TRAIN_MOUNT, passes the body to TrainMount. Other types do nothing.
 */
using UnityEngine;
using NetProtocol;
using PureMVC.Patterns;
using PureMVC.Interfaces;


public class MountTrainCommand : SimpleCommand
{
    public static string NAME = "MountTrainCommand";

    public override void Execute(INotification notification)
    {
        MountTrainProxy proxy = Facade.RetrieveProxy(MountTrainProxy.NAME) as MountTrainProxy;

        switch (notification.Type)
        {
            case "TRAIN_MOUNT":
                {
                    proxy.TrainMount(notification.Body);
                    break;
                }
        }
    }
}
