using UnityEngine;
using System.Collections.Generic;
using PureMVC.Patterns;
using PrireLin.Managers;

/// <summary>
/// The bag shown beside the trade panel: lists the bag items; a click on an item sends
/// TRAD_BACKPACK_SELECT_ITEM, and an item taken back out of the trade loses its mark again.
/// </summary>
public class TradBackPackPanel : Panel
{
    public InvStorage storage;

    protected override void _Start()
    {
        if (storage != null) storage.OnBuildFinish = go => Refresh();
    }

    protected override void _Opened()
    {
        Refresh();
    }

    public void Refresh()
    {
        if (storage == null) return;
        List<InvGameItem> items = new List<InvGameItem>(ManagerTemplate<ItemManager>.instance.BackpackList);
        storage.Fill(items);
        for (int i = 0; i < storage.slotlist.Count; i++)
        {
            UIStorageSlot slot = storage.slotlist[i];
            UIEventListener.Get(slot.gameObject).onClick = go => OnClickSlot(slot);
        }
    }

    private void OnClickSlot(UIStorageSlot slot)
    {
        if (slot.slotItem != null)
        {
            Facade.Instance.SendNotification(BackPackNotes.TRAD_BACKPACK_SELECT_ITEM, slot.slotItem);
        }
    }

    /// <summary>
    /// Clears the chosen mark of the slot that holds the item with this id.
    /// </summary>
    public void PutTradeItemPack(long id)
    {
        if (storage == null) return;
        UIStorageSlot slot = storage.slotlist.Find(e => e.slotItem != null && e.slotItem.miteminfo.id == id);
        if (slot != null && slot.iconMask != null)
        {
            slot.iconMask.SetActive(false);
        }
    }
}
