using UnityEngine;

using PrireLin.Managers;

using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class WarehouseViewPanel : Panel
{
    public ClonePrefab nClone;

    /// <summary>
    /// Announcing the enable lets the mediator open the backpack beside the warehouse.
    /// </summary>
    void OnEnable()
    {
        nClone.SetActive(true);
        Facade.Instance.SendNotification(WarehouseNotes.WAREHOUSE_ONENABLE);
    }
}
