/*
 * Holds a fixed list of gem slots and routes equip, clear and lock-state updates to them. Items
 * are matched to slots by their slot value, and the number of unlocked slots comes from a server
 * reply.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Patterns;

public class GemEquip : MonoBehaviour
{
    public UIToggle toggleCancel;
    public List<GemEquipSlot> equipSlotList = new List<GemEquipSlot>();

    /// <summary>
    /// 为对应的位置装备宝石
    /// </summary>
    /// <param name="item"></param>
    public void Equip(InvGameItem item)
    {
        if (item != null)
        {
            // The first slot whose slot value matches receives the item. With no match, or a null
            // item, nothing changes.
            int slotindex = equipSlotList.FindIndex(e =>
            {
                return e.slot == item.slot;
            });
            if (slotindex != -1)
            {
                equipSlotList[slotindex].UpdateSlotContent(item);
            }
        }
    }

    public void ClearEquip()
    {
        foreach (GemEquipSlot slot in equipSlotList)
        {
            slot.ClearSlot();
        }

    }

    public void SetEquipStyle(NetProtocol.GoodsStoneOpenCellResp geminfo)
    {
        // Locks every slot first, then unlocks the first cell_num in list order; a null reply
        // leaves them all locked. For example, cell_num 2 unlocks only the first two.
        foreach (GemEquipSlot slot in equipSlotList)
        {
            slot.isLock = true;
            slot.UpdateSlotStyle();
        }
        if (geminfo != null)
        {
            for (int i = 0; i < geminfo.cell_num; i++)
            {
                equipSlotList[i].isLock = false;
                equipSlotList[i].UpdateSlotStyle();
            }
        }
    }
}
