/*
 * Routes WarehouseCommand notifications by type to the registered WarehouseProxy. Move-to-backpack
 * and re-sort pass the body through unchanged as the request, and any other type is ignored.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using NetProtocol;
using PrireLin.Managers;
using System;

public class WarehouseCommand : SimpleCommand
{
    public static string NAME = "WarehouseCommand";

    public override void Execute(INotification notification)
    {
        WarehouseProxy proxy = Facade.RetrieveProxy(WarehouseProxy.NAME) as WarehouseProxy;
        switch (notification.Type)
        {
            case WarehouseNotes.WAREHOUSE_MOVE_TO_BACKPACK:
                proxy.MoveToBackpack(notification.Body);
                break;
            case WarehouseNotes.WAREHOUSE_RESTORT:
                proxy.ReSort(notification.Body);
                break;
        }
    }
}
