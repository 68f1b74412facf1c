// Stand-in for the NGUI plugin: InvEquipment, the equipment holder of NGUI's inventory example as the
// project uses it: one item per slot (InvGameItem.Slot), plus the project's additions (whose equipment
// it is, the full list of the shown equipment; a change tells the equipment slots, EQUIPSLOT_UPDATE).
// Compiled with the game's code, since it works on the game's InvGameItem.
using System.Collections.Generic;
using UnityEngine;

public class InvEquipment : MonoBehaviour
{
    public bool isMyEquipment;
    public List<InvGameItem> allEquips;

    private InvGameItem[] mItems;

    /// <summary>Puts the item into its own slot; returns the item it replaced.</summary>
    public InvGameItem Equip(InvGameItem item)
    {
        if (item == null) return null;
        return Replace(item.slot, item);
    }

    /// <summary>Puts the item (or null) into the slot; returns the item that was there.</summary>
    public InvGameItem Replace(InvGameItem.Slot slot, InvGameItem item)
    {
        if (slot == InvGameItem.Slot.None) return item;
        int index = (int)slot - 1;
        if (mItems == null) mItems = new InvGameItem[index + 1];
        else if (mItems.Length <= index) System.Array.Resize(ref mItems, index + 1);
        InvGameItem prev = mItems[index];
        mItems[index] = item;
        // The equipment slots (UIEquipmentSlot) redraw from the holder on this event.
        PrireLin.Managers.EventManager.instance.DispatchEvent(PrireLin.Managers.EventManager.instance, "EQUIPSLOT_UPDATE");
        return prev;
    }

    /// <summary>Empties every slot.</summary>
    public void ClearEquip()
    {
        if (mItems != null) System.Array.Clear(mItems, 0, mItems.Length);
        PrireLin.Managers.EventManager.instance.DispatchEvent(PrireLin.Managers.EventManager.instance, "EQUIPSLOT_UPDATE");
    }

    public InvGameItem GetItem(InvGameItem.Slot slot)
    {
        if (slot == InvGameItem.Slot.None) return null;
        int index = (int)slot - 1;
        return mItems != null && index < mItems.Length ? mItems[index] : null;
    }
}
