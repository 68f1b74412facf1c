/*
 * Lets the player pick how many of a backpack item to trade. UpdateTradeNumPanel loads the item
 * and starts the count at the full stack, the plus and minus buttons step the count, and holding
 * either button repeats the step after a delay. Confirm sends the item and count as notifications
 * and closes the panel, while Deny or Close hands the item back. CalbtnAddMinusFun keeps the
 * buttons in step with the count after every change.
 */
using PrireLin.Managers;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class TradeNumPanel : Panel
{
	public UIButton btnClose;

	public UIButton btnConfirm;

	public UIButton btnDeny;

	public UIButton btnAdd;

	public UIButton btnMiner;

	public CommonItemSlot tradeitemslot;

	public UILabel txtCareer;

	public UILabel txtLevel;

	public UILabel txtSex;

	public UILabel txtDes;

	public UILabel txtItemNum;

	private TradeItem mTradeItem;

	private InvGameItem mItem;

	private int tradenum;

	/// <summary>
	/// True while the plus button is held; ContinueAdd stops once it turns false.
	/// </summary>
	private bool stateAddbtn;

	private bool stateMinerbtn;

	/// <summary>
	/// Ticks of the 0.75-second repeat since the plus button was pressed.
	/// </summary>
	private int deltaTimeAdd;

	private int deltaTimeMiner;

	public TradeNumPanel()
	{
	}

	protected override void _Init()
	{
		Pool.GetComponent<UIEventListener>(this.btnConfirm).onClick = new UIEventListener.VoidDelegate(this.OnClickbtnConfirm);
		Pool.GetComponent<UIEventListener>(this.btnClose).onClick = new UIEventListener.VoidDelegate(this.OnClickbtnDeny);
		Pool.GetComponent<UIEventListener>(this.btnDeny).onClick = new UIEventListener.VoidDelegate(this.OnClickbtnDeny);
		Pool.GetComponent<UIEventListener>(this.btnAdd).onClick = new UIEventListener.VoidDelegate(this.OnClickbtnAdd);
		Pool.GetComponent<UIEventListener>(this.btnAdd).onPress = new UIEventListener.BoolDelegate(this.OnPressbtnAdd);
		Pool.GetComponent<UIEventListener>(this.btnMiner).onClick = new UIEventListener.VoidDelegate(this.OnClickbtnMiner);
		Pool.GetComponent<UIEventListener>(this.btnMiner).onPress = new UIEventListener.BoolDelegate(this.OnPressbtnMiner);
	}

	protected override void _OnDisable()
	{
		// Cleared so the next UpdateTradeNumPanel call refreshes the panel even for the same item.
		this.mItem = null;
	}

	private void OnClickbtnConfirm(GameObject go)
	{
		// Nothing is sent when there is no item or the count is zero.
		if (this.mItem != null && this.tradenum != 0)
		{
			TradeItem body = new TradeItem(this.mItem, this.tradenum);
			Facade.Instance.SendNotification(BackPackCommand.NAME, body, "BACKPACK_SEND_TRADE_ITEM");
			Facade.Instance.SendNotification("BACKPACK_SEND_QUICKSHOP_ITEM", body);
			ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/Backpack/TradeNumPanel", true);
		}
	}

	private void OnClickbtnDeny(GameObject go)
	{
		if (this.mItem != null)
		{
			Facade.Instance.SendNotification("BACKPACK_PUT_TRADE_NUM_ITEM_BACK", this.mItem);
			ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/Backpack/TradeNumPanel", true);
		}
	}

	private void OnClickbtnAdd(GameObject go)
	{
		// No bound check here; the limits come from CalbtnAddMinusFun disabling the buttons and
		// from the stop tests in ContinueAdd and ContinueMiner.
		this.tradenum++;
		this.txtItemNum.text = this.tradenum.ToString();
		this.CalbtnAddMinusFun();
	}

	private void OnPressbtnAdd(GameObject go, bool state)
	{
		this.stateAddbtn = state;
		if (state)
		{
			// Ticks come at 0, 0.75 and 1.5 seconds; on the third tick deltaTimeAdd reaches 3 and
			// fast stepping starts.
			base.InvokeRepeating("PressAddTimeGrow", 0f, 0.75f);
		}
		else
		{
			// CancelInvoke with no name cancels every pending invoke on this panel, including the
			// repeat and the ContinueAdd chain.
			base.CancelInvoke();
			this.deltaTimeAdd = 0;
		}
	}

	private void PressAddTimeGrow()
	{
		this.deltaTimeAdd++;
		if (this.deltaTimeAdd > 2)
		{
			base.Invoke("ContinueAdd", 0f);
		}
	}

	private void ContinueAdd()
	{
		// Reschedules itself with zero delay, stepping until the button is released or the count
		// reaches the stack total.
		if (this.stateAddbtn && this.tradenum < this.mItem.miteminfo.total)
		{
			this.OnClickbtnAdd(null);
			base.Invoke("ContinueAdd", 0f);
		}
	}

	private void OnClickbtnMiner(GameObject go)
	{
		this.tradenum--;
		this.txtItemNum.text = this.tradenum.ToString();
		this.CalbtnAddMinusFun();
	}

	private void OnPressbtnMiner(GameObject go, bool state)
	{
		this.stateMinerbtn = state;
		if (state)
		{
			base.InvokeRepeating("PressMinerTimeGrow", 0f, 0.75f);
		}
		else
		{
			base.CancelInvoke();
			this.deltaTimeMiner = 0;
		}
	}

	private void PressMinerTimeGrow()
	{
		this.deltaTimeMiner++;
		if (this.deltaTimeMiner > 2)
		{
			base.Invoke("ContinueMiner", 0f);
		}
	}

	private void ContinueMiner()
	{
		// Stops at one, the lowest count allowed.
		if (this.stateMinerbtn && this.tradenum > 1)
		{
			this.OnClickbtnMiner(null);
			base.Invoke("ContinueMiner", 0f);
		}
	}

	public void UpdateTradeNumPanel(InvGameItem item)
	{
		// Passing the same item again does nothing, so the count the player chose is kept.
		if (this.mItem != item)
		{
			this.mItem = item;
			if (this.mItem != null)
			{
				this.tradeitemslot.UpdateCommonItemSlot(item.itemcfg.id, 1, false, false, CommonItemSlot.ShowLevelType.strength);
				this.txtCareer.text = OTManager.instance.GetOT("career" + item.itemcfg.career.ToString(), new string[0]);
				this.txtLevel.text = OTManager.instance.GetOT("COMMON_ITEM_LV", new string[]
				{
					item.itemcfg.level.ToString()
				});
				this.txtSex.text = OTManager.instance.GetOT("sex" + item.itemcfg.sex.ToString(), new string[0]);
				// For types 1 and 11 the description label keeps whatever text it had.
				if (item.itemcfg.type != 1 && item.itemcfg.type != 11)
				{
					this.txtDes.text = item.itemcfg.typeDes;
				}
				this.txtItemNum.text = this.mItem.miteminfo.total.ToString();
				this.tradenum = this.mItem.miteminfo.total;
				this.CalbtnAddMinusFun();
			}
		}
	}

	private void CalbtnAddMinusFun()
	{
		// With a total of 5, a count of 3 enables both buttons, 1 enables only plus, and 5 enables
		// only minus; a total of 1 with a count of 1 disables both. A count outside 1..total
		// leaves the buttons unchanged.
		if (this.tradenum < this.mItem.miteminfo.total && this.tradenum > 1)
		{
			this.btnAdd.isEnabled = true;
			this.btnMiner.isEnabled = true;
		}
		else if (this.tradenum == 1)
		{
			if (this.tradenum == this.mItem.miteminfo.total)
			{
				this.btnAdd.isEnabled = false;
				this.btnMiner.isEnabled = false;
			}
			else
			{
				this.btnAdd.isEnabled = true;
				this.btnMiner.isEnabled = false;
			}
		}
		else if (this.tradenum == this.mItem.miteminfo.total)
		{
			this.btnAdd.isEnabled = false;
			this.btnMiner.isEnabled = true;
		}
	}
}
