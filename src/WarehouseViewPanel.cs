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
        // The frame (PanelBG) closes this panel, as a BGTemplate's frame closes its own.
        PanelBG frame = nClone.instance as PanelBG;
        frame.Init(frame.titleLabel.text, transform, frame.width, frame.height, false);
        Facade.Instance.SendNotification(WarehouseNotes.WAREHOUSE_ONENABLE);
    }
}
