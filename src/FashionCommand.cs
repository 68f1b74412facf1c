/*
 * Routes fashion requests to FashionProxy by the notification's Type, not its Name, and passes
 * Body through unchanged. Unmatched types do nothing.
 */
using UnityEngine;

public class FashionCommand : PureMVC.Patterns.SimpleCommand
{
    public static string NAME = "FashionCommand";
    public override void Execute(PureMVC.Interfaces.INotification notification)
    {
        // The proxy must be registered with the facade under FashionProxy.NAME before any of these
        // notifications arrive.
        FashionProxy fashionProxy = Facade.RetrieveProxy(FashionProxy.NAME) as FashionProxy;

        switch (notification.Type)
        { 
            case "FASHION_INFO_REQ":
                fashionProxy.GetFashionInfo();
                break;
            case "FASHION_ACTIVE_REQ":
                fashionProxy.ActiveFashion(notification.Body);
                break;
            case "DRESS_FASHION_REQ":
                fashionProxy.DressFashion(notification.Body);
                break;
            case "FASHION_HIDDEN_REQ":
                fashionProxy.HideOrShowFashion(notification.Body);
                break;
        }
    }
}
