/*
 * Handles shop notifications by type. SHOP_BUY_ITEM passes a BuyGoodsReq body to
 * ShopProxy.buyItem. SHOP_BUY_CHEA passes an int shop type to ShopProxy.SentGetChea.
 */
using PureMVC.Patterns;
using PureMVC.Interfaces;
using System;
using NetProtocol;
using PrireLin.Managers;
using UnityEngine;

public class ShopCommand : SimpleCommand
{
    public static string NAME = "ShopCommand";
    public override void Execute(PureMVC.Interfaces.INotification notification)
    {
        ShopProxy sp = Facade.RetrieveProxy(ShopProxy.NAME) as ShopProxy;
        switch (notification.Type)
        {
            case "SHOP_BUY_ITEM":
                BuyGoodsReq bgr = notification.Body as BuyGoodsReq;
                sp.buyItem(bgr);
                break;
            case "SHOP_BUY_CHEA":
                // The body must be a boxed int, or the cast throws. Notification types other than
                // these two are ignored.
                int key = (int)notification.Body;
                sp.SentGetChea(key);
                break;
        }

    }
}
