/*
 * Clicking a warehouse slot moves its item to the backpack. It stops with a bag-full tip if the
 * backpack is full, then sends a one-id move request through WarehouseCommand; an empty slot sends
 * nothing.
 */
using UnityEngine;
using PrireLin.Managers;
using NetProtocol;
using PureMVC.Patterns;
using PureMVC.Interfaces;

public class WarehouseSlot : UIStorageSlot
{
    protected override void OnClickbtnCusSlot(GameObject go)
    {
        if (ManagerTemplate<ItemManager>.instance.isBackpackFull())
        {
            TipsManager.ShowTip((int) MSG_ID.BAG_NOT_ENOUGH);
            return;
        }


        InvGameItem p = this.slotItem;
        if (p != null)
        {
            GoodsMoveStoreToBagReq req = new GoodsMoveStoreToBagReq();
            long[] tarr = new long[] { p.miteminfo.id };
            req.ids = tarr;
            Facade.Instance.SendNotification(WarehouseCommand.NAME, req, WarehouseNotes.WAREHOUSE_MOVE_TO_BACKPACK);
        }

    }

}
