/*
 * Lays items out in a grid three slots wide. Fill optionally sorts the list, numbers locations
 * from 1 and resets every slot. It then activates enough slots for whole rows and fills them in
 * list order, skipping items past the last slot.
 */
using UnityEngine;
using System.Collections.Generic;

public class InvStorage : CommonStorage
{
    int rowNum                                  = 5;
    int rowLength                               = 3;
    private List<UIStorageSlot> _slotlist = new List<UIStorageSlot>();
    public List<UIStorageSlot> slotlist
    {
        get{return _slotlist;}
    }
    private int pageNum
    {
        get {return rowNum*rowLength;}
    }

    public void Fill(List<InvGameItem> itemlist, CommonItemSlot.ShowLevelType type = CommonItemSlot.ShowLevelType.strength, bool isSort = false)
    {
        // rowNum is items/3 + 1 with a floor of 5, so 14 items give 5 rows and 20 items give 7.
        rowNum = ((itemlist.Count / 3) + 1) >= 5 ? ((itemlist.Count / 3) + 1) : 5;
        if (isSort)
        {
            UIItemStorage.SortItemList(ref itemlist, _slotlist);
        }

        // Locations become 1, 2, 3 in list order.
        ListUtils.ForEach(ref itemlist, (it, i) => { it.location = (short)(i + 1); });
        var clearcount = _slotlist.Count;
        for (int i = 0; i < clearcount; i++)
        {
            _slotlist[i].ResetSlot();
        }

        var showcount = CalViewSlot(itemlist.Count);
        // Activation is capped at the number of slots that exist.
        for (int i = 0; i < showcount; ++i)
        {
            if (i < slotlist.Count)
            {
                slotlist[i].gameObject.SetActive(true);
            }
        }
        for (int i = 0; i < itemlist.Count; i++)
        {
            if (i < slotlist.Count)
            {
                slotlist[i].UpdateSlotContent(itemlist[i], type);
            }
        }
    }


    protected override void GetSlot (GameObject go)
    {
        UIStorageSlot v = go.GetComponent<UIStorageSlot>();
        _slotlist.Add(v);
    }

    protected override void ClearStorage()
    {
        _slotlist = new List<UIStorageSlot>();
    }

    /// <summary>
    /// 根据总数判断是否多显示一行,总数可超出当前显示格子数
    /// </summary>
    private int CalViewSlot(int count)
    {
        // A count above pageNum is rounded up to whole rows: 22 with pageNum 15 gives 24. With 20
        // items Fill makes pageNum 21, so 21 slots are activated.
        var num  = pageNum;
        if (count > pageNum)
        {
            var pagecount = (float)count / (float)rowLength;
            num = Mathf.CeilToInt(pagecount) * rowLength;
        }
        return num;
    }
}
