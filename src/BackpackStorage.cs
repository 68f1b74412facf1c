/*
 * Shows the backpack one page at a time. UpdateStoragePage or UpdateStorageLastPage stores the
 * full item list, sizes the page controller from the slot count, and calls ShowStoragePage.
 * ShowStoragePage picks the items whose location falls on that page and fills the slots with new
 * items built from them. After each page it sends a FakeStoragePage describing the fake slot
 * range. The component also answers the STORAGE_ONEKEY_SELL event by choosing low-value equipment
 * from the stored list.
 */
using UnityEngine;
using System.Collections.Generic;

public class FakeStoragePage
{
	public int startpoint = 0;
	public int fakelength = 0;
}

public class BackpackStorage : CommonStorage
{
	public PageController pagecontroller;
	private List<BackpackSlot> _slotlist = new List<BackpackSlot>();
	public List<BackpackSlot> slotlist
	{
		get{return _slotlist;}
	}
	/// <summary>
	/// The Update methods replace this list outright; OnkeySell and ShowStoragePage both read it.
	/// </summary>
	private List<InvGameItem> _itemlist = new List<InvGameItem>();

	new public void Start()
	{
		base.Start();

		PrireLin.Managers.EventManager.instance.AddEventListener(PrireLin.Managers.EventManager.instance, "STORAGE_ONEKEY_SELL", OnkeySell);
	}

	public void OnDestory()
	{
		PrireLin.Managers.EventManager.instance.RemoveEventListener(PrireLin.Managers.EventManager.instance, "STORAGE_ONEKEY_SELL", OnkeySell);
	}

	private void OnDestroy()
	{
		OnDestory();
	}

	/// <summary>
	/// Looks up the equipped item with the same subtype. With nothing equipped, any candidate
	/// counts as better. Otherwise the candidate's score must be strictly higher, so a tie is not
	/// better.
	/// </summary>
	private bool BetterThanNowEquip(InvGameItem comprisonItem)
	{
		var equipitem = ManagerTemplate<ItemManager>.instance.EquipList.Find(
			e => e.itemcfg.subtype == comprisonItem.itemcfg.subtype); 
		if (equipitem == null) { return true;}
		var score = ManagerTemplate<ItemManager>.instance.GetEquipScore(equipitem.itemcfg.id, -1);
		var comscore = ManagerTemplate<ItemManager>.instance.GetEquipScore(comprisonItem.itemcfg.id, -1);
		return (comscore > score);
	}

	private void OnkeySell(params object[] args)
	{
		int color = (int)args[0];
		int oneKeyType = (int)args [1];
		// Type 1 sends the candidates under BACKPACK_ONEKEY_SELECT_ITEMS; any other value sends
		// them under BACKPACK_PUT_QUICK_SHOP_ITEM_BACK.
		bool isSell = (oneKeyType == 1);
		// type==1:equipment
		List<InvGameItem> autoselllist = new List<InvGameItem>();
		// Keeps equipment (type 1) below color 4 that has no strengthening. For the player's own
		// career it also drops items BetterThanNowEquip rates as upgrades. For example, an
		// unstrengthened color 3 item of another career is kept.
		foreach (InvGameItem e in _itemlist) 
		{
			if (e.itemcfg.type != 1) {continue;}
			if (e.itemcfg.color >= 4) {continue;}
			if (e.itemcfg.career == PlayerManager.me.career) {if (BetterThanNowEquip(e)) {continue;}}
			if (e.miteminfo.strengthen != 0) {continue;}
			autoselllist.Add(e);
		}
		if (isSell) {
			PureMVC.Patterns.Facade.Instance.SendNotification(BackPackNotes.BACKPACK_ONEKEY_SELECT_ITEMS, autoselllist);
		}else {
			PureMVC.Patterns.Facade.Instance.SendNotification(BackPackNotes.BACKPACK_PUT_QUICK_SHOP_ITEM_BACK, autoselllist);
		}
	}


	#region 滑动仓库接口
	protected override void _InitStorage()
	{
		// Page turns from the controller re-render through ShowStoragePage.
		pagecontroller.onPageChange = _OnPageChange;
	}
  
	void _OnPageChange(int page)
	{
		ShowStoragePage(page);
	}
  
	#endregion


	protected override void GetSlot (GameObject go)
	{
		BackpackSlot v = go.GetComponent<BackpackSlot>();
		_slotlist.Add(v);
	}
      
	protected override void ClearStorage()
	{
		// A new list is created rather than cleared, so any list taken earlier from slotlist still
		// holds the old slots.
		_slotlist = new List<BackpackSlot>();
	}
      
	void Fill(List<InvGameItem> itemlist)
	{
		foreach (BackpackSlot slot in _slotlist){slot.ResetSlot();}

		for (int i = 0; i < itemlist.Count; i++)
		{
			// Converts an absolute location to a slot index. With pageLength 20 on page 2,
			// location 23 gives 23 - 20 - 1 = index 2.
			int slotindex = itemlist[i].miteminfo.location - (pagecontroller.currentPage -1)*pagecontroller.pageLength - 1;
			slotlist[slotindex].UpdateSlotContent (itemlist[i], CommonItemSlot.ShowLevelType.strength);
		}

		// While the recover panel is open, every slot, empty or not, is also passed through
		// SetIconCantRecover.
		if (ManagerTemplate<ItemManager>.instance.isOpeningReciverPanel)
		{
			_slotlist.ForEach(e => {e.SetIconCantRecover(e.slotItem);});
		}
	}

	void ShowStoragePage(int page)
	{
		// Filt item slot for showing.
		List<InvGameItem> itemlist = _itemlist.FindAll(e=> {return ((e.miteminfo.location<=page*pagecontroller.pageLength) && (e.miteminfo.location>(page-1)*pagecontroller.pageLength));});

		List<InvGameItem> showlist = new List<InvGameItem>();
		int index = 1;
		foreach (InvGameItem item in itemlist)
		{
			// Each shown item is a new InvGameItem built from the same miteminfo and numbered 1,
			// 2, 3 in list order.
			InvGameItem it = new InvGameItem(item.miteminfo);
			it.location = (short) index;
			++index;
			showlist.Add(it);
		}
        
		this.Fill(showlist);

		PureMVC.Patterns.Facade.Instance.SendNotification (BackPackNotes.BACKPACK_STORAGE_PAGE_CHANGE);

		//Fake storage
		FakeStoragePage fakestorage = new FakeStoragePage();
		// By default the fake slots start at pageLength with length 0. This default is kept when
		// the page ends within backpackStorageSize.
		fakestorage.startpoint = pagecontroller.pageLength;
		fakestorage.fakelength = 0;
		int standardpage = (page)*pagecontroller.pageLength;
		// When the page ends past the current size but before the final size, only the start point
		// moves. When it ends at or past the final size, the length becomes the slots left from
		// the page start. For example, with a final size of 50 and pageLength 20, page 3 gets 50 -
		// 40 = 10.
		if (standardpage > ManagerTemplate<ItemManager>.instance.backpackStorageSize && standardpage <ManagerTemplate<ItemManager>.instance.CalFinalBackpackSize())
		{
			fakestorage.startpoint = SimpleCalculator.WorkOutPageDataNum(page, pagecontroller.pageLength, ManagerTemplate<ItemManager>.instance.backpackStorageSize);
		}else if (standardpage >= ManagerTemplate<ItemManager>.instance.CalFinalBackpackSize())
		{
			fakestorage.fakelength = ManagerTemplate<ItemManager>.instance.CalFinalBackpackSize() - ((page-1)*pagecontroller.pageLength);


			int startpoint = SimpleCalculator.WorkOutPageDataNum(page, pagecontroller.pageLength, ManagerTemplate<ItemManager>.instance.CalFinalBackpackSize());
			// If the un-extended slot count exceeds the fake length, the fake slots start at 0.
			// Otherwise they start that many slots before the computed start point.
			if (ManagerTemplate<ItemManager>.instance.CalUnExtendSlotNum() > fakestorage.fakelength)
			{
				fakestorage.startpoint = 0;
			}else {
				fakestorage.startpoint = startpoint - ManagerTemplate<ItemManager>.instance.CalUnExtendSlotNum();
			}
		}
		PureMVC.Patterns.Facade.Instance.SendNotification (BackPackNotes.BACKPACK_REF_FAKE_STORAGE, fakestorage);
      
	}

    public void UpdateStoragePage (List<InvGameItem> itemlsit)
    {
		_itemlist = itemlsit;

		int storagesize = ManagerTemplate<ItemManager>.instance.backpackStorageSize;
		// pageLength follows the number of slot objects and maxpage follows backpackStorageSize.
		// The current page is kept.
		pagecontroller.pageLength = slotlist.Count;
		pagecontroller.maxpage = SimpleCalculator.CalMaxPage (storagesize, pagecontroller.pageLength);
		pagecontroller.UpdatePageTXT();

		pagecontroller.CheckButton ();
		ShowStoragePage (pagecontroller.currentPage);
    }

	public void UpdateStorageLastPage(List<InvGameItem> itemlsit)
	{
		_itemlist = itemlsit;
		int num = _itemlist.Count;
		pagecontroller.pageLength = slotlist.Count;
		// Unlike UpdateStoragePage, the page count comes from the item count, and the view jumps
		// to that last page.
		pagecontroller.maxpage = SimpleCalculator.CalMaxPage (num, pagecontroller.pageLength);
		pagecontroller.currentPage = pagecontroller.maxpage;

		pagecontroller.UpdatePageTXT();
		ShowStoragePage (pagecontroller.maxpage);
	}
}
