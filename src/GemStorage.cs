/*
 * Shows the gem inventory one page at a time on a fixed set of slots. UpdateStoragePage stores the
 * full item list and sets the page size from the slot count. ShowStoragePage then filters that
 * list to the current page, and Fill draws the result. Page changes from the page controller come
 * back through ShowStoragePage.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PureMVC.Patterns;
using Config;

public class GemStorage : CommonStorage
{
	public PageController pagecontroller;

	public UIToggle togStorage;

	public int size = 20;

	private List<GemStorageSlot> _slotlist = new List<GemStorageSlot>();

	public List<GemStorageSlot> slotlist
	{
		get{return _slotlist;}
	}

	List<InvGameItem> _itemlist = new List<InvGameItem>();

	protected override void _InitStorage()
	{
		pagecontroller.onPageChange = _OnPageChange;
	}

	void _OnPageChange(int page)
	{
		ShowStoragePage(page);
	}

	void Fill(List<InvGameItem> itemlist)
	{
		togStorage.value = true;
		foreach(var slot in _slotlist)
		{
			slot.togCheck.gameObject.SetActive(false);
			slot.togCheck.value = false;
			slot.ResetSlot();
		}
		
		for(int i = 0;i<itemlist.Count;i++)
		{
			
			// Converts a storage location into a zero-based slot index on the current page. For
			// example, location 25 on page 2 with 20 slots per page gives 25 - 20 - 1 = 4.
			int storagepageindex = itemlist[i].miteminfo.location-(pagecontroller.currentPage-1)*pagecontroller.pageLength-1;
			slotlist[storagepageindex].UpdateSlotContent(itemlist[i],CommonItemSlot.ShowLevelType.strength);
			
		}
		
	}

	void ShowStoragePage(int page)
	{
		var paginlist = _itemlist.FindAll(delegate(InvGameItem e){
			// Keeps only locations inside the page's range. For example, page 2 with 20 per page
			// keeps locations 21 through 40.
			return e.miteminfo.location<=page*pagecontroller.pageLength  &&  e.miteminfo.location>(page-1)*pagecontroller.pageLength;
		});
		List<InvGameItem> realpaginlist = new List<InvGameItem>();
		int index = 1;
		foreach(var item in paginlist)
		{
			InvGameItem gotitem = new InvGameItem(item.miteminfo);
			gotitem.location = (Int16)index; index++;
			realpaginlist.Add(gotitem);
		}

		Fill(realpaginlist);
		Facade.Instance.SendNotification("GEM_REMATCH_EAT_GEM");

	}

	protected override void GetSlot(GameObject go)
	{

		GemStorageSlot slot = go.GetComponent<GemStorageSlot>();

		_slotlist.Add(slot);

	}

	protected override void ClearStorage()
	{

		_slotlist = new List<GemStorageSlot>();

	}

	public void UpdateStoragePage(List<InvGameItem> itemlsit)
	{

		_itemlist = itemlsit;

		int gemslotnum = ManagerTemplate<ItemManager>.instance.gemStorageSize;
		
		// The page length has to be set first, because the max page calculation and the page
		// filter both read it.
		pagecontroller.pageLength = slotlist.Count;

		pagecontroller.maxpage=SimpleCalculator.CalMaxPage(gemslotnum, pagecontroller.pageLength);
		
		pagecontroller.UpdatePageTXT();
		pagecontroller.CheckButton();

		ShowStoragePage(pagecontroller.currentPage);
	}
}
