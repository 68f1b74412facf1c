/*
 * Handles MallCommand notifications. It picks a MallProxy request by notification type and passes
 * the cast body to it.
 */
using System;
using PrireLin.Managers;
using NetProtocol;
using PureMVC.Patterns;
using PureMVC.Interfaces;

public class MallCommand : SimpleCommand
{
    public static string NAME = "MallCommand";

    public override void Execute(INotification notification)
    {
        MallProxy mallProxy = Facade.RetrieveProxy(MallProxy.NAME) as MallProxy;
        // The body cast must match the type: the page request carries an int and the others carry
        // request objects. Unlisted types are ignored.
        switch (notification.Type)
        {
            case MallNotes.MALL_PAGE_INFO_REQ:
                mallProxy.MallPageInfoReq((int)notification.Body);
                break;
            case MallNotes.MALL_BUY_REQ:
                mallProxy.MallBuyReq((MallBuyshopReq)notification.Body);
                break;
			case MallNotes.LEVEL_GOODS_BUY_REQ:
				mallProxy.LevelGoodsBuyReq((LevelSaleBuyReq)notification.Body);
				break;
			case MallNotes.QUICK_BUY_REQ:
				mallProxy.QuickBuyReq((QuickBuyReq)notification.Body);
				break;
        }
    }
}
