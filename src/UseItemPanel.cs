/*
 * Pops up a small prompt to use newly gained items. Each new item is pushed onto useitemlist and
 * the last one is shown; Use consumes it and moves to the one below. The panel closes itself after
 * the configured hint time, which restarts whenever an item is added. Backpack updates re-check
 * the shown item so entries no longer held are dropped.
 */
using System;
using System.Collections.Generic;
using Config;
using PrireLin.Managers;
using UnityEngine;

public class UseItemPanel : Panel
{
	public UIButton btnClose;

	public UIButton btnUse;

	public UILabel txtItemName;

	public UILabel txtItemSubType;

	public GameObject icon;

	private CommonItemSlot ShowSlot;

	/// <summary>
	/// Seconds left before the panel closes itself; counted down in Update.
	/// </summary>
	private float disappearInterval;

	private List<InvGameItem> useitemlist = new List<InvGameItem>();

	/// <summary>
	/// Top of the stack; throws if useitemlist is empty.
	/// </summary>
	private InvGameItem mlastItem
	{
		get
		{
			int count = this.useitemlist.Count;
			return this.useitemlist[count - 1];
		}
	}

	protected override void _OnEnable()
	{
		base._OnEnable();
		// Handlers are added here and removed in _OnDisable, so showing and hiding the panel
		// repeatedly does not stack them.
		Pool.GetComponent<UIEventListener>(this.btnClose).onClick += this.OnClickbtnClose;
		Pool.GetComponent<UIEventListener>(this.btnUse).onClick += this.OnClickbtnUse;
		EventManager.instance.AddEventListener(EventManager.instance, "BACKPACK_UPDATE", new EventListener(this._OnBackbackUpdated), false, false);
		this.disappearInterval = ConfigDataManage.getInstance().DataContant.smallHintPanelCd;
	}

	private void Update()
	{
		this.disappearInterval -= Time.deltaTime;
		// Runs each frame while the panel is enabled; once the time runs out the panel closes.
		if (this.disappearInterval < 0f)
		{
			this.OnClickbtnClose(base.gameObject);
		}
	}

	protected override void _OnDisable()
	{
		base._OnDisable();
		Pool.GetComponent<UIEventListener>(this.btnClose).onClick -= this.OnClickbtnClose;
		Pool.GetComponent<UIEventListener>(this.btnUse).onClick -= this.OnClickbtnUse;
		EventManager.instance.RemoveEventListener(EventManager.instance, "BACKPACK_UPDATE", new EventListener(this._OnBackbackUpdated));
	}

	private void _OnBackbackUpdated(params object[] args)
	{
		this.UpdateUseItemInfo();
	}

	private void OnClickbtnClose(GameObject go)
	{
		ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/Backpack/UseItemPanel", true);
	}

	private void UseItem(InvGameItem item)
	{
		// Nothing is used unless TryUseItem reports CAN_USE.
		ItemManager.TRYUSE tryuse = ManagerTemplate<ItemManager>.instance.TryUseItem(item.itemcfg);
		if (tryuse != ItemManager.TRYUSE.CAN_USE)
		{
			return;
		}
		SubTypeuiCfg subtypeUICfg = ManagerTemplate<ItemManager>.instance.GetSubtypeUICfg(item.itemcfg.subtype);
		if (subtypeUICfg != null)
		{
			// Subtypes marked multipleuse use the whole stack by config id; other items are used
			// one at a time by instance id.
			if (subtypeUICfg.multipleuse == 1)
			{
				ItemManager.UseItemByCfgId(item.miteminfo.goods_id, item.miteminfo.total);
			}
			else
			{
				ItemManager.UseItem(item.miteminfo.id, 1);
			}
		}
		else
		{
			ItemManager.UseItem(item.miteminfo.id, 1);
		}
	}

	private void OnClickbtnUse(GameObject go)
	{
		// Subtype 402 gifts with a gold condition are not used here: the role panel opens with
		// "4", this panel closes, and the item is sent with the event for another listener to
		// handle.
		if (this.mlastItem != null && this.mlastItem.mitemcfg.subtype == 402 && this.mlastItem.mitemcfg.useCond.Find((GoodsUseCond ee) => ee.key == ConfigGroup.GOODS_VALID_CONDS_KEY_GOLD) != null)
		{
			ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/BackPack/RoleComPanel", true, "4", 0, null, 100, false);
			ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/Backpack/UseItemPanel", true);
			EventManager.instance.DispatchEvent(EventManager.instance, "test999", new object[]
			{
				this.mlastItem
			});
			return;
		}
		InvGameItem mlastItem = this.mlastItem;
		this.UseItem(mlastItem);
		SubTypeuiCfg subtypeUICfg = ManagerTemplate<ItemManager>.instance.GetSubtypeUICfg(mlastItem.itemcfg.subtype);
		if (subtypeUICfg != null)
		{
			ManagerTemplate<UIManager>.instance.ShowUIPanel(subtypeUICfg.ui.panel, true, subtypeUICfg.ui.func, subtypeUICfg.funcid, null, 100, false);
		}
		// The item leaves the stack even when UseItem returned early because TryUseItem refused
		// it.
		this.useitemlist.Remove(mlastItem);
		if (this.useitemlist.Count == 0)
		{
			ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/Backpack/UseItemPanel", true);
		}
		else
		{
			this.UpdateUseItemInfo();
		}
	}

	public void UpdateUseItemInfo()
	{
		int index = this.useitemlist.Count - 1;
		InvGameItem invGameItem = this.useitemlist[index];
		// Entries the backpack no longer holds are popped, and the next one is checked
		// recursively; when none are left the panel closes. Needs a non-empty list.
		if (ManagerTemplate<ItemManager>.instance.SpecifyItemCount(invGameItem.itemcfg.id) > 0)
		{
			// The slot is created once and reused; it takes the icon's position and scale.
			if (this.ShowSlot == null)
			{
				this.ShowSlot = ManagerTemplate<UIManager>.instance.createItemSlot(this.icon, UIManager.ObjectType.OT_ITEM);
				this.ShowSlot.gameObject.transform.localPosition = this.icon.transform.localPosition;
				this.ShowSlot.gameObject.transform.localScale = this.icon.transform.localScale;
				this.ShowSlot.gameObject.transform.parent = this.icon.transform.parent;
			}
			this.ShowSlot.UpdateSlotWithNum(invGameItem.itemcfg.id, Vector3.zero, -1, null, true, -1, false);
			this.txtItemName.text = invGameItem.itemcfg.goodsName;
			this.txtItemSubType.text = invGameItem.itemcfg.typeDes;
		}
		else
		{
			this.useitemlist.RemoveAt(this.useitemlist.Count - 1);
			if (this.useitemlist.Count > 0)
			{
				this.UpdateUseItemInfo();
			}
			else
			{
				ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/Backpack/UseItemPanel", true);
			}
		}
	}

	public void UpdateUseItemInfo(InvGameItem item)
	{
		// An item already queued keeps its place instead of moving to the top; the timer still
		// restarts.
		if (!this.useitemlist.Contains(item))
		{
			this.useitemlist.Add(item);
		}
		this.UpdateUseItemInfo();
		this.disappearInterval = ConfigDataManage.getInstance().DataContant.smallHintPanelCd;
	}
}
