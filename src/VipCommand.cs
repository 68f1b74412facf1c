/*
 * Routes VipCommand notifications to the registered VipProxy. A get-reward type forwards the int
 * body as the level to claim, and other types do nothing.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using NetProtocol;
using PrireLin.Managers;

public class VipCommand : SimpleCommand
{
    public static string NAME = "VipCommand";

    public override void Execute(INotification notification)
    {
        VipProxy proxy = Facade.RetrieveProxy(VipProxy.NAME) as VipProxy;
        switch (notification.Type)
        {
            case VipNotes.GET_REWARD:
                proxy.GetAward((int)notification.Body);
                break;
        }
    }
}
