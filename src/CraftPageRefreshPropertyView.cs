/*
 * Shows one chosen equipment item on the craft refresh page, with an item slot, a colored name
 * label, a score label and a grid of property rows. SetInfo stores the item and a type code, fills
 * the slot and labels, then calls UpdateProperty. UpdateProperty reuses or clones the hidden
 * template row for each property and hides the rows it does not need. The type code decides which
 * notification a slot click sends, and it is passed on to every row. The getters scan the grid's
 * children for the row the player picked, and RestSlot_Cdec clears the display but keeps the
 * pooled rows.
 */
using UnityEngine;
using System.Collections.Generic;
using Config;
using NetProtocol;

public class CraftPageRefreshPropertyView : MonoBehaviour
{
	public GameObject nPos;
	public GameObject nItem;
	public UILabel nItemNameLabel;
	public UILabel nItemPowerLabel;
	public UIGrid nGrid;
	public UIScrollView nScrollView;
	public GameObject nShineSp;
	NetProtocol.EquipReplaceResp respinfo = null;
	/// <summary>
	/// Created the first time SetInfo runs and reused afterwards; RestSlot_Cdec does nothing until
	/// it exists.
	/// </summary>
	private CommonItemSlot mItemSlot = null;
	private InvGameItem mitem = null;
	/// <summary>
	/// Type 1 and type 2 choose what OnClickSlot sends; any other value makes a slot click do
	/// nothing.
	/// </summary>
	private byte mtype = 0;

	/// <summary>
	/// Pool of cloned rows whose list index matches the property index; it grows as needed but is
	/// never shrunk.
	/// </summary>
	List<CraftPageRefreshPropertyItem> nCraftPropertyList = new List<CraftPageRefreshPropertyItem>();
	void Start()
	{
		// The template row stays hidden; only its clones are shown.
		nItem.SetActive(false);
	}
	private void OnDisable()
	{
		nShineSp.gameObject.SetActive(false);
	}
	/// <summary>
	/// Once RestSlot_Cdec has cleared mitem, clicks are ignored. Type 1 removes the item and then
	/// asks for the storage to be refilled.
	/// </summary>
	private void OnClickSlot(GameObject go)
	{
		if (mitem != null)
		{
			if (mtype == 1)
				{
				PureMVC.Patterns.Facade.Instance.SendNotification("CRAFT_REMOVE_REFRESH_FIRST_ITEM", mitem);
				PureMVC.Patterns.Facade.Instance.SendNotification("CRAFT_FILL_REFRESH_STORAGE");
			}
			else if (mtype == 2)
			{
				PureMVC.Patterns.Facade.Instance.SendNotification("CRAFT_REMOVE_REFRESH_COST_ITEM", mitem);
			}
		}
	}

	public void SetInfo(InvGameItem item, byte type)
	{
		mitem = item;
		mtype = type;
		if (mItemSlot == null)
		{
			mItemSlot = ManagerTemplate<UIManager>.instance.createItemSlot(nPos, UIManager.ObjectType.OT_ITEM);
		}
		mItemSlot.OnClickCommonItemSlot = OnClickSlot;
		mItemSlot.UpdateSlotWithNum(item.itemcfg.id, Vector3.zero);
		// Matches by instance id, so another copy of the same config that is not worn gets no
		// equipped icon.
		var itemobj = ManagerTemplate<ItemManager>.instance.EquipList.Find((e) => e.miteminfo.id == item.miteminfo.id);
		mItemSlot.UpdateEquippedIconShow(itemobj != null ? true : false);
		mItemSlot.border.gameObject.SetActive(true);
		string clrCode = ManagerTemplate<ItemManager>.instance.GetColorCode(item.itemcfg);
		// Inner level 0 shows the plain level; otherwise the inner level replaces it, e.g.
		// innerLevel 2 appends "·2" and the suffix.
		if (item.itemcfg.innerLevel == 0)
		{
			nItemNameLabel.text = "[" + clrCode + "]" + item.itemcfg.goodsName + " Lv" + item.itemcfg.level;
		}
		else
		{
			nItemNameLabel.text = "[" + clrCode + "]" + item.itemcfg.goodsName + "·" + item.itemcfg.innerLevel + "转";
		}
		var p = ManagerTemplate<ItemManager>.instance.GetEquipScore(item.itemcfg.id, -1);
		nItemPowerLabel.text = "评分 " + p;
		UpdateProperty(item);
	}

	/// <summary>
	/// Returns the index of the first chosen row in child order, or -1 if none is chosen; children
	/// without a row component are skipped.
	/// </summary>
	public int GetChooseIndex()
	{
		int itemCount = nGrid.transform.childCount;
		for (int i = 0; i < itemCount; i++)
		{
			Transform childTransform = nGrid.transform.GetChild(i);
			if (childTransform == null) continue;
			CraftPageRefreshPropertyItem item = childTransform.GetComponent<CraftPageRefreshPropertyItem>();
			if (item == null || item.IsChoose() == false) continue;

			return item.GetIndex();
		}

		return -1;
	}

	/// <summary>
	/// Uses the same scan as GetChooseIndex but returns the row's label text, or an empty string if
	/// no row is chosen.
	/// </summary>
	public string GetChoosePropertyDesc()
	{
		int itemCount = nGrid.transform.childCount;
		for (int i = 0; i < itemCount; i++)
		{
			Transform childTransform = nGrid.transform.GetChild(i);
			if (childTransform == null) continue;
			CraftPageRefreshPropertyItem item = childTransform.GetComponent<CraftPageRefreshPropertyItem>();
			if (item == null || item.IsChoose() == false) continue;
			return item.nPropertyLabel.text;
		}

		return string.Empty;
	}

	public InvGameItem GetCurrentGoodsInfo()
	{
		if (mitem == null)
		{
			return null;
		}
		return mitem;
	}

	/// <summary>
	/// Resets every row in the grid, hidden ones included.
	/// </summary>
	public void ResetChooseIndex()
	{
		int itemCount = nGrid.transform.childCount;
		for (int i = 0; i < itemCount; i++)
		{
			Transform childTransform = nGrid.transform.GetChild(i);
			if (childTransform == null) continue;
			CraftPageRefreshPropertyItem item = childTransform.GetComponent<CraftPageRefreshPropertyItem>();
			if (item == null) continue;
			item.ReSet();
		}
	}

	void UpdateProperty(InvGameItem _item)
	{
		if (_item != null)
		{
			var refreshInfo = ManagerTemplate<CraftManager>.instance.GetCraftRefreshCfg(_item.itemcfg.level, _item.itemcfg.innerLevel);
			// The row count comes from the refresh config's maxNum; with no config it falls back
			// to the item's random property count, e.g. 3 properties give 3 rows, or 0 if the list
			// is null.
			var itemmaxCount = (refreshInfo == null ? (_item.miteminfo.rand_property_list != null ? _item.miteminfo.rand_property_list.Length : 0) : refreshInfo.maxNum);
			for (int i = 0; i < itemmaxCount; i++)
			{
				GameObject go = null;
				CraftPageRefreshPropertyItem behavier = null;
				if (i >= nCraftPropertyList.Count)
				{
					// The clone gets the template's parent, position and scale; the grid lays it
					// out in Reposition below.
					go = Instantiate(nItem);
					go.transform.parent = nItem.transform.parent;
					go.transform.localPosition = nItem.transform.localPosition;
					go.transform.localScale = nItem.transform.localScale;
					behavier = go.GetComponent<CraftPageRefreshPropertyItem>();
					nCraftPropertyList.Add(behavier);
				}
				else 
				{
					go = nCraftPropertyList[i].gameObject;
					behavier = nCraftPropertyList[i];
				}
				go.SetActive(true);
				behavier.SetInfo(_item,i,mtype);
			}
			// Leftover rows are reset before hiding so a stale choice cannot be read back by
			// GetChooseIndex.
			for (int i = itemmaxCount; i < nCraftPropertyList.Count; i++)
			{
				nCraftPropertyList[i].ReSet();
				nCraftPropertyList[i].gameObject.SetActive(false);
			}
			nGrid.Reposition();
		}
	}

	/// <summary>
	/// Toggle buttons are switched on every pooled row, but labels only on empty rows.
	/// </summary>
	public void UpdateSec_cdec(bool isShow)
	{
		foreach (var item in nCraftPropertyList)
		{
			item.nTogglebt.gameObject.SetActive(isShow);
			if (item.isEmpty)
			{
				item.nPropertyLabel.gameObject.SetActive(isShow);
			}
		}
	}

	/// <summary>
	/// Rows are hidden but stay in the pool for the next UpdateProperty.
	/// </summary>
	public void RestSlot_Cdec()
	{
		if (mItemSlot != null)
		{
			mitem = null;
			mItemSlot.ResetSlotStyle();
			nItemNameLabel.text = string.Empty;
			nItemPowerLabel.text = string.Empty;
			foreach (var item in nCraftPropertyList)
			{
				item.gameObject.SetActive(false);
			}
		}
	}
}
