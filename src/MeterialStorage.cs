/*
 * Creates a fixed pool of material slot objects under a grid once at start, then shows the items
 * of one type from ItemManager in them. BuildStorage must succeed first: it sets isBuilded, and
 * RefreshStorage does nothing until then. RefreshStorage hides everything and nulls the backing
 * list through ClearStorage, turns on a number of slots, repositions the grid and then stores each
 * item by index through Replace. The backing list mMeterials and the slot list meterialSlotlist
 * line up by index.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class MeterialStorage : MonoBehaviour {
    public GameObject template;
    List<InvGameItem> mMeterials = new List<InvGameItem>();
    bool isBuilded = false;
    public UIGrid slotgrid;
    List<SkillMeterialSlot> meterialSlotlist = new List<SkillMeterialSlot>();

    public int maxMaterialCount = 64;

    /// <summary>
    /// Pads mMeterials with nulls up to maxMaterialCount on each read, so every index below that is
    /// valid; the list never shrinks.
    /// </summary>
    public List<InvGameItem> meterials
    {
        get
        {
            while (mMeterials.Count < maxMaterialCount)
                mMeterials.Add(null);
            return mMeterials;
        }
    }

    /// <summary>
    /// Reads through meterials first so the padding is applied; any slot at or past the padded
    /// count gives null.
    /// </summary>
    public InvGameItem GetItem(int slot) { return slot < meterials.Count ? mMeterials[slot] : null; }

	void Start () {
        BuildStorage();
        RefreshStorage(1);
	}

    /// <summary>
    /// Leaves isBuilded false when template is unset, so later RefreshStorage calls skip all work;
    /// a slot object is added to the list even if it lacks a SkillMeterialSlot component.
    /// </summary>
    void BuildStorage() {
        if (template != null) {
            for (int i = 0; i < maxMaterialCount; ++i) {
                GameObject go = NGUITools.AddChild(slotgrid.gameObject, template);
                SkillMeterialSlot slot = go.GetComponent<SkillMeterialSlot>();
                if (slot != null) {
                    slot.slot = i;
                }
                meterialSlotlist.Add(slot);
                go.SetActive(false);
            }
            slotgrid.Reposition();
            isBuilded = true;
        }
    }

    /// <summary>
    /// Returns the item that was stored before; a slot at or past maxMaterialCount stores nothing
    /// and hands the given item back.
    /// </summary>
    public InvGameItem Replace(int slot, InvGameItem item) {
        if (slot < maxMaterialCount) {
            InvGameItem inv = meterials[slot];
            meterials[slot] = item;
            return inv;
        }
        return item;
    }

    public void RefreshStorage(int type) {
        if (isBuilded) {
            ClearStorage();
            List<InvGameItem> list = ManagerTemplate<ItemManager>.instance.GetItemlistByType(type);
            
            // At least 25 slots are shown. For larger lists, list.Count plus list.Count%5 are
            // shown, e.g. 32 items show 34. The count is capped at the number of built slots.
            int count = 25;
            if(list.Count + list.Count%5 > count)
            {
                count = list.Count + list.Count% 5;
            }
            count = Mathf.Min(count, meterialSlotlist.Count);
			for (int i = 0; i < count; ++i) {
                meterialSlotlist[i].gameObject.SetActive(true);
            }
            slotgrid.Reposition();
            // Items past maxMaterialCount are refused by Replace; with 70 items and a limit of 64,
            // the count is 70 capped to 64 and items 64 to 69 are not stored.
            for (int i = 0; i < list.Count; i++) {
                Replace(i, list[i]);
            }
        }
    }

    /// <summary>
    /// Nulls every backing entry and hides every built slot, whatever was shown before.
    /// </summary>
    public void ClearStorage() {
        for (int i = 0; i < maxMaterialCount; i++) {
            Replace(i, null);
        }
        foreach (var m in meterialSlotlist) {
            m.gameObject.SetActive(false);
        }
    }
	
}
