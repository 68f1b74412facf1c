/*
 * Shows the warehouse grid and usage count, rebuilding and refilling both each time it is enabled.
 * Start wires the close and re-sort buttons: re-sort goes through WarehouseCommand, and close
 * sends the warehouse show note, which the mediator treats as a toggle. Disabling re-enables
 * backpack functions.
 */
using UnityEngine;

using PrireLin.Managers;


using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using JsonFx.Json;


public class WarehousePanel : UIViewBase
{
    public UIItemStorage storage;
    public UIButton btnClose;
    public UILabel txtUsage;
    public UIButton btnReSort;

    void Start()
    {
        Pool.GetComponent<UIEventListener>(btnClose).onClick = OnClickbtnClose;
        Pool.GetComponent<UIEventListener>(btnReSort).onClick = OnClickbtnReSort;
    }

    private void OnClickbtnClose(GameObject go)
    {
        // Invoke calls _close by method name after 0.1 seconds, so renaming _close silently stops
        // closing.
        Invoke("_close", 0.1f);
    }

    private void OnClickbtnReSort(GameObject go)
    {
        GoodsSortReq req = new GoodsSortReq();
        req.location = 5;
        Facade.Instance.SendNotification(WarehouseCommand.NAME, req, WarehouseNotes.WAREHOUSE_RESTORT);
    }

    private void _close()
    {
        Facade.Instance.SendNotification(WarehouseNotes.WAREHOUSE_SHOW_PANEL);
    }

    void OnEnable()
    {
        int total = ManagerTemplate<ItemManager>.instance.warehouseStorageSzie;
        storage.Build(total);
        storage.isNeedPress3 = true;
        storage.Fill(ManagerTemplate<ItemManager>.instance.WarehouseList,type: CommonItemSlot.ShowLevelType.strength, isSort: false);
        UpdateUsage(ItemManager.warehouseInfo);
    }

    public void UpdateUsage(GoodsPlayerGoodsResp info)
    {
        // Shows used cells over capacity, for example 12/60.
        txtUsage.text = info.use_cell.ToString() + "/" + info.max_cell.ToString();
    }

    void OnDisable()
    {
        // Undoes the true that the mediator sends when the backpack is ready.
        Facade.Instance.SendNotification("BACKPACK_DISABLE_FUNCTION", false);
    }

}
