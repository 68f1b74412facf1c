/*
 * Keeps the warehouse storage grid in step with ItemManager and opens the backpack beside it. The
 * warehouse appears either as its own panel or inside the role panel, and _UI finds the
 * WarehousePanel under whichever is loaded, checking the standalone panel first. The show note
 * toggles the standalone panel; when the role panel is loaded, it hides that panel's role view and
 * quick-shop clones instead. Storage refreshes come from the refresh note and from ItemManager's
 * storage event, which is listened for between OnRegister and OnRemove.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using PureMVC.Interfaces;
using PureMVC.Patterns;

using PrireLin;
using PrireLin.Managers;
using NetProtocol;

public class WarehouseMediator : Mediator
{
    public static string NAME = "WarehouseMediator";

    private WarehouseScene _scene;

    /// <summary>
    /// Resolved on every access; null when neither panel is loaded, and callers check for that
    /// before touching storage.
    /// </summary>
    private WarehousePanel _UI
    {
        get
        {
            var nPanel1 = ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/Warehourse/WareHousePanel") as WarehouseViewPanel;
            var nPanel2 = ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/BackPack/RoleComPanel") as RoleComPanel;
            if (nPanel1)
                return nPanel1.GetComponentInChildren<WarehousePanel>();
            else if (nPanel2)
                return nPanel2.GetComponentInChildren<WarehousePanel>();
            else
                return null;
        }
    }

    public WarehouseMediator(object data)
        : base(NAME)
    {
    }

    public override IList<string> ListNotificationInterests()
    {
        List<string> notification = new List<string>();
        notification.Add(WarehouseNotes.WAREHOUSE_SHOW_PANEL);
        notification.Add(WarehouseNotes.WAREHOUSE_REF_STORAGE);
        notification.Add(WarehouseNotes.WAREHOUSE_ONENABLE);

        return notification;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case WarehouseNotes.WAREHOUSE_SHOW_PANEL:
                OnShowPanel();
                break;
            case WarehouseNotes.WAREHOUSE_REF_STORAGE:
                OnRefStorage();
                break;
            case WarehouseNotes.WAREHOUSE_ONENABLE:
                OnRefOnEnable();
                break;
        }
    }

    private void OnShowPanel()
    {
        // Inside the role panel, showing the warehouse means hiding the other two sections rather
        // than opening a panel.
        var nPanel = ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/BackPack/RoleComPanel") as RoleComPanel;
        if (nPanel)
        {
            nPanel.nRoleViewClone.SetActive(false);
            nPanel.nQuickShopClone.SetActive(false);
        }
        else
        {
            if (!ManagerTemplate<UIManager>.instance.isPanelShow("UI/Prefab/Warehourse/WareHousePanel"))
            {
                ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Warehourse/WareHousePanel");
            }
            else
            {
                ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/Warehourse/WareHousePanel");
            }
        }
    }

    private void OnRefOnEnable()
    {
        // Opens the backpack only when neither the backpack panel nor the role panel is already
        // showing.
        if (!ManagerTemplate<UIManager>.instance.isPanelShow("UI/Prefab/BackPack/BackPackPanel")
            && !ManagerTemplate<UIManager>.instance.isPanelShow("UI/Prefab/BackPack/RoleComPanel"))
        {
            ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/BackPack/BackPackPanel");
        }
    }

    private void OnRefStorage()
    {
        if (this._UI != null)
        {
            // Rebuilds the grid to the current capacity before filling, so a changed storage size
            // takes effect. These are the same steps WarehousePanel.OnEnable runs.
            int total = ManagerTemplate<ItemManager>.instance.warehouseStorageSzie;
            this._UI.storage.Build(total);
            this._UI.storage.isNeedPress3 = true;
            // Fills unsorted, keeping ItemManager's list order; items show their strength level.
            this._UI.storage.Fill(ManagerTemplate<ItemManager>.instance.WarehouseList, type: CommonItemSlot.ShowLevelType.strength, isSort: false);
            this._UI.UpdateUsage(ItemManager.warehouseInfo);
            if (!ManagerTemplate<UIManager>.instance.isPanelShow("UI/Prefab/BackPack/BackPackPanel")
                && !ManagerTemplate<UIManager>.instance.isPanelShow("UI/Prefab/BackPack/RoleComPanel"))
            {
                ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/BackPack/BackPackPanel");
            }
        }
    }

    public override void OnRegister()
    {
        // The backpack-ready listener is attached to EventManager itself and the storage listener
        // to ItemManager; OnRemove must detach both from the same sources.
        EventManager.instance.AddEventListener(EventManager.instance, "BACKPACK_IS_READY", OnBackpackIsReady);
        EventManager.instance.AddEventListener(ManagerTemplate<ItemManager>.instance, "WAREHOUSE_REF_STORAGE", OnRefWarehouseStorage);
    }

    public override void OnRemove()
    {
        EventManager.instance.RemoveEventListener(EventManager.instance, "BACKPACK_IS_READY", OnBackpackIsReady);
        EventManager.instance.RemoveEventListener(ManagerTemplate<ItemManager>.instance, "WAREHOUSE_REF_STORAGE", OnRefWarehouseStorage);
    }

    void OnBackpackIsReady(params object[] args)
    {
        if (_UI != null)
        {
            // Sends true to disable backpack functions while the warehouse is loaded;
            // WarehousePanel.OnDisable sends false to undo it.
            this.SendNotification("BACKPACK_DISABLE_FUNCTION", true);
        }
    }

    void OnRefWarehouseStorage(params object[] args)
    {
        // Adapts the event signature to the same refresh that the refresh note runs.
        this.OnRefStorage();
    }
}
