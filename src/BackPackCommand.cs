/*
 * Execute looks up BackPackProxy on every call and passes the notification body, unchecked and
 * unconverted, to the proxy method for the notification's type. The proxy must already be
 * registered with the facade: a failed lookup leaves proxy null, and any handled type then throws.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using NetProtocol;
using PrireLin.Managers;

/// <summary>
/// Routes inventory actions by notification type to BackPackProxy; the body is the request the
/// proxy sends (or, for a trade pick, the TradeItem handed to the trade view).
/// </summary>
public class BackPackCommand : SimpleCommand
{
    public static string NAME = "BackPackCommand";

    public override void Execute(INotification notification)
    {
        BackPackProxy proxy = Facade.RetrieveProxy(BackPackProxy.NAME) as BackPackProxy;
        // The switch is on Type, not Name, so one registration of this command serves every
        // backpack action; a type with no case does nothing.
        switch (notification.Type)
        {
            case BackPackNotes.GET_BACKPACK_INFO:
                proxy.getBackpackInfo(notification.Body);
                break;
            case BackPackNotes.GET_EQUIPMENT_INFO:
                proxy.getEquipmentInfo(notification.Body);
                break;
            case BackPackNotes.EQUIP_ITEM:
                proxy.Equip(notification.Body);
                break;
            case BackPackNotes.UNLOAD_EQUIPMENT:
                proxy.UnloadEquipment(notification.Body);
                break;
            case BackPackNotes.ARRANGE_BACKPACK:
                proxy.ArrangeBackPack(notification.Body);
                break;
            case BackPackNotes.BACKPACK_USE_ITEM:
                proxy.UseItem(notification.Body);
                break;
            case BackPackNotes.BACKPACK_DESTORY_ITEM:
                proxy.DestoryItem(notification.Body);
                break;
            case BackPackNotes.BACKPACK_ADD_ITEM:
                proxy.AddItem(notification.Body);
                break;
            case BackPackNotes.BACKPACK_SEND_TRADE_ITEM:
                proxy.SendTradItem(notification.Body);
                break;
            case BackPackNotes.BACKPACK_SELL_ITEMS:
                proxy.SellItems(notification.Body);
                break;
            // This case matches a literal string, so it fires only when the sender uses exactly
            // this text as the type.
            case "BACKPACK_MOVE_TO_WAREHOUSE":
                proxy.MoveToWarehouse(notification.Body);
                break;
            case BackPackNotes.BACKPACK_BUY_CELL:
                proxy.reqBuyCell(notification.Body);
                break;
        }
    }
}
