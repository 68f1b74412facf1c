/*
 * Holds a list of InvGameItem for a bag-like container and a grid of UIStorageSlot objects cloned
 * from template. Build, or the grow-only Bulid_Sunny, creates the slots. Fill then puts each item
 * at location i+1 in mItems, works out how many slots to show from the highest incoming location,
 * and pushes each item into its slot. GetItem and Replace read and write mItems by index; Replace
 * also dispatches "SLOT_UPDATE". OnDisable destroys every slot and zeroes maxItemCount, so the
 * next Build recreates the grid. Build should run before Fill, since Fill's visibility logic
 * compares against maxItemCount.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using PrireLin.Managers;

/// <summary>
/// Example script showing how it's possible to use the InvGameItem and InvBaseItem classes to create inventory items.
/// This class stores a single inventory item, and can be bound to either a widget containing an icon, or a 3D mesh renderer.
/// </summary>
[AddComponentMenu("NGUI/Examples/UI Item Storage")]
public class UIItemStorage : MonoBehaviour
{
    public enum StorageMode
    {
        None = 0,
        Normal = 1,
        Trade = 2,
        QuickShop = 3,
        QuickShopLeft = 4,
        Warehouse = 5,
        Setting = 6,
        _LastNotUse = 7,
    }

    /// <summary>
    /// 当前存储容器的状态模式
    /// </summary>
    public StorageMode mode = StorageMode.Normal;
    public GameObject template;
    public List<UIStorageSlot> slotlist=new List<UIStorageSlot>();
    public int pageSlotnum=20;//缺省要显示的格子数
	public int storageSlotlength=4;
    public UIScrollView scrollviewContainer;
    public UIGrid slotgrid;

    public Vector3 tipsPlace;//飘字的显示位置

    public GameObject tipsObj;
    public UIEventListener.VoidDelegate OnStorageFillFinish;
    public bool needShowAll = false;
    public bool needSpecialEffect = false;
    public bool isNeedPress3;
    /// <summary>
    /// _curNumCell is the slot total Bulid_Sunny has reached; _curNumCell_2 is how many slots its
    /// next build pass adds.
    /// </summary>
    private int _curNumCell = 0;
    private int _curNumCell_2 = 0;
    private bool _isNeedBuild = false;
    private bool isBuilt = false;
    /// <summary>
    /// Slot count from the last Fill that fit in capacity, or -1 when the highest location exceeded
    /// maxItemCount.
    /// </summary>
    private int activeSlotnum = 0;

    private bool _isFirstBuild = true;

    /// <summary>
    /// Capacity set by Build, compared against item counts in Fill and CalViewSlot, and zeroed by
    /// OnDisable.
    /// </summary>
    private int maxItemCount = 5;

    /// <summary>
    /// After Fill, index 0 holds null and item i sits at index i + 1, matching its location.
    /// </summary>
    private List<InvGameItem> mItems = new List<InvGameItem>();

    public List<InvGameItem> items
    {
        get
        {
            // Pads with nulls until Count exceeds maxItemCount, so indices 0 through maxItemCount
            // are valid; with maxItemCount 5 the list holds at least 6 entries.
            while (mItems.Count <= maxItemCount)
            {
                mItems.Add(null);
            }
            return mItems;
        }
    }

    /// <summary>
    /// 包裹物品显示类型
    /// </summary>
    private CommonItemSlot.ShowLevelType itemType;

    public InvGameItem GetItem(int slot)
    {
        // Unlike items, this does not pad, so out-of-range indices return null.
        return slot < 0 || slot >= mItems.Count ? null : mItems[slot];
    }

    public InvGameItem Replace(int slot, InvGameItem item)
    {
        // Goes through items so the list is padded first; slot must still be no greater than
        // maxItemCount, or the indexer throws.
        InvGameItem o = items[slot];
        mItems[slot] = item;
        EventManager.instance.DispatchEvent(EventManager.instance, "SLOT_UPDATE");
        return o;
    }

    public void OnDisable()
    {
        for (int i = 0, imax = slotlist.Count; i < imax; ++i)
            Destroy(slotlist[i].gameObject);

        isBuilt = false;
        _isFirstBuild = true;
        slotlist.Clear();
        // Zero never matches a real size, so the next Build call rebuilds the grid.
        maxItemCount = 0;
        ClearStorageContent();
    }

    public void Build(int StorageSize)
    {
        // A size change discards every existing slot; the same size with isBuilt already true
        // reuses the current grid.
        if (maxItemCount != StorageSize)
        {
            isBuilt = false;

            for (int i = 0, imax = slotlist.Count; i < imax; ++i)
                Destroy(slotlist[i].gameObject);

            slotlist.Clear();
        }

        if (template != null && !isBuilt)
        {
            maxItemCount = StorageSize;
            for (int i = 0; i < StorageSize; i++)
            {
                GameObject go = NGUITools.AddChild(slotgrid.gameObject, template);
                UIStorageSlot slot_script = go.GetComponent<UIStorageSlot>();
                slot_script.storage = this;
                // Build numbers slots from 0, whereas Bulid_Sunny numbers them from 1.
                slot_script.slot = i;
                slotlist.Add(slot_script);
                go.SetActive(needShowAll);
            }
            isBuilt = true;
        }
    }

    public void Bulid_Sunny(int StorageSize)
    {
        // The first call creates StorageSize slots. Later calls only grow the grid: going from 20
        // to 28 adds 8, while an equal or smaller size adds nothing. maxItemCount is never changed
        // here.
        if (_isFirstBuild)
        {
            _curNumCell = StorageSize;
            _curNumCell_2 = StorageSize;
            _isFirstBuild = false;
            _isNeedBuild = true;
        }
        else
        {
            if (_curNumCell < StorageSize)
            {
                _curNumCell_2 = StorageSize - _curNumCell;
                _curNumCell = StorageSize;
                _isNeedBuild = true;
            }
        }

        if (template != null && _isNeedBuild)
        {
            for (int i = 1; i <= _curNumCell_2; i++)
            {
                GameObject go = NGUITools.AddChild(slotgrid.gameObject, template);
                UIStorageSlot slot_script = go.GetComponent<UIStorageSlot>();
                slotlist.Add(slot_script);
                go.SetActive(needShowAll);
            }

            // Every slot is renumbered from 1, including slots added by earlier calls.
            for (int i = 0; i < slotlist.Count; i++)
            {
                slotlist[i].storage = this;
                slotlist[i].slot = i + 1;
            }
            isBuilt = true;
            ResetScrollView();
            _isNeedBuild = false;
        }
    }
    /// <summary>
    /// 物品装入指定位置
    /// </summary>
    /// <param name="item_list"></param>
    /// <param name="slot_list"></param>
    public static void SortItemList(ref List<InvGameItem> item_list, List<UIStorageSlot> slot_list)
    {
        // An empty or null list on either side leaves item_list unchanged.
        if (slot_list == null || slot_list.Count == 0 || item_list == null || item_list.Count == 0) return;

        List<InvGameItem> sorted_list = new List<InvGameItem>();

        for (int i = 0, j = slot_list.Count; i < j; i++)
        {
            
            UIStorageSlot slot = slot_list[i];
            // Matching stops at the first inactive or empty slot, so only the leading run of
            // filled slots sets the order.
            if (!slot.gameObject.activeInHierarchy|| slot.slotItem==null)
            {
                break;
            }
            ListUtils.Find(ref item_list, delegate(InvGameItem it)
            {
                // Items the predicate accepts are marked with location -1, so they are skipped by
                // later slots and by the trailing pass; Fill later gives every item a new
                // location.
                if (it.location == -1) return false;

                if (it.itemcfg.id == slot.slotItem.itemcfg.id)
                {
                    
                    it.location = -1;
                
                        sorted_list.Add(it);
                        return true;
                    
                }
                return false;
            });
        }

        // Items not claimed by any slot follow in their original order.
        ListUtils.ForEach(ref item_list, delegate(InvGameItem it)
        {
            if (it.location == -1) return;
            sorted_list.Add(it);
        });

        item_list = sorted_list;
    }

    /// <summary>
    /// 用物品列表填充容器
    /// </summary>
    /// <param name="itemlist"></param>
    public void Fill(List<InvGameItem> itemlist, CommonItemSlot.ShowLevelType type = CommonItemSlot.ShowLevelType.strength, bool isSort = false)
    {
        itemType = type;

        if (isSort)
            SortItemList(ref itemlist, slotlist);

        // When there are more items than capacity, the clear and slot activation are skipped, but
        // items are still listed and shown below.
        if (itemlist.Count <= maxItemCount)
        {
            ClearStorageContent();
            // This reads the incoming locations before they are renumbered below; items with
            // location -1 from sorting do not raise the maximum.
            activeSlotnum = CalViewSlotFormList(itemlist);
            if (activeSlotnum != -1)
            {
                for (int i = 0; i < activeSlotnum; i++)
                {
                    if (i < slotlist.Count)
                    {
                        slotlist[i].gameObject.SetActive(true);
                    }
                }
                for (int i = 0, imax = slotlist.Count; i < imax; ++i)
                {
                    UIStorageSlot slot = slotlist[i];
                    slot.isNeedPress2 = isNeedPress3;
                    if (tipsObj != null)
                    {
                        slot.tipsplace2 = tipsObj;
                    }
                    slot.UpdateSlotContent();
                }
            }
        }
        //重置所有的物品格
        //清空格子里面的内容
        for (int i = 0, imax = slotlist.Count; i < imax; ++i)
        {
            UIStorageSlot slot = slotlist[i];
            // Hidden slots are forced on when needShowAll is set, when the list exceeds capacity,
            // or when the view count came back as -1.
            if (!slot.gameObject.activeInHierarchy && (needShowAll || itemlist.Count > maxItemCount || activeSlotnum == -1))
            {
                slot.gameObject.SetActive(true);
            }
            slot.ResetSlot();      //清空存储的物品并初始化
        }
        mItems.Clear();
        mItems.Add(null);
        ListUtils.ForEach(ref itemlist, delegate(InvGameItem e, int i)
        {
            e.location = (short)(i + 1);
            mItems.Add(e);
        });

        int n = itemlist.Count;
		// Only min(item count, slot count) slots get an item; the remaining slots stay as
		// ResetSlot left them.
		for (int i = 0, maxi = slotlist.Count; i < n && i < maxi; ++i)    //重置每个slot显示的内容 
		{
			slotlist[i].UpdateSlotContent(itemlist[i], type);
		}

        if (OnStorageFillFinish != null)
            OnStorageFillFinish(this.gameObject);

        ResetScrollView();

    }

    public void ResetScrollView()
    {
        // Runs mResetScrollView later through DelayCallManager instead of immediately.
        DelayCallManager.Instance().AddDelay(delegate(object msg)
        {
            mResetScrollView();
        }, null, 5, true, false, true);
    }

    /// <summary>
    /// 背包/仓库更新物品位置
    /// </summary>
    private void mResetScrollView()
    {
        if (scrollviewContainer != null)
        {
            // The grid is repositioned before the scroll view is reset, so the reset works on the
            // new layout; without a scroll view, neither step runs.
            slotgrid.Reposition();
            scrollviewContainer.ResetPosition();
        }
    }

    public void ClearStorageContent()
    {
        // Affects only the item list; the slot objects keep whatever they currently show.
        mItems.Clear();
    }

    public void ResetStorageView()
    {
        ListUtils.ForEach(ref slotlist, delegate(UIStorageSlot slot)
        {
            if (!needShowAll)
            {
                slot.gameObject.SetActive(false);
            }
        });
    }

    /// <summary>
    /// 计算当前容器需要显示的格子数
    /// </summary>
    /// <returns></returns>
    private int CalViewSlot(int count)
    {
        int Viewslotnum = pageSlotnum;

        if (count <= maxItemCount)
        {
            if (count > pageSlotnum)
            {
                // Rounds up to whole rows: with pageSlotnum 20 and storageSlotlength 4, a count of
                // 22 gives ceil(5.5) × 4 = 24, while a count of 10 stays at 20.
                float tempf = (float)count / (float)storageSlotlength;
                Viewslotnum = Mathf.CeilToInt(tempf) * storageSlotlength;
            }
            return Viewslotnum;
        }
        return -1;//容器满了
    }

    /// <summary>
    /// 根据物品列表中最大的位置计算需要显示的格子数
    /// </summary>
    /// <param name="itemlist"></param>
    /// <returns></returns>
    private int CalViewSlotFormList(List<InvGameItem> itemlist)
    {
        // Starts at 1, so an empty list or one with only negative locations still yields
        // pageSlotnum slots.
        int maxSlotNum = 1;

        ListUtils.ForEach<InvGameItem>(ref itemlist, item =>
        {
            if (item.location > maxSlotNum)
            {
                maxSlotNum = item.location;
            }
        });
        int viewslotnum = CalViewSlot(maxSlotNum);
        return viewslotnum;
    }

}
