/*
 * Confirms opening a gift item that costs gold. SetInfo shows the cost and stores it, and Enter
 * uses one item if the player has enough gold; otherwise it shows a tip and asks for the recharge
 * panel. Cancel or Close just closes the panel.
 */
using Config;
using PrireLin.Managers;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class UseGoldGiftPanel : Panel
{
	public UIButton btnEnter;

	public UIButton btnCancle;

	public UIButton btnClose;

	public UILabel context;

	private InvGameItem cachedGiftItem;

	private int costValue;

	public void SetInfo(InvGameItem item, int count = 1)
	{
		this.cachedGiftItem = item;
		// A null item closes the panel at once.
		if (this.cachedGiftItem == null)
		{
			this.ClickBtnCancel(null);
		}
		else
		{
			// Expects the item to carry a gold use condition; the label shows value times count,
			// while costValue keeps the cost of one item.
			GoodsUseCond config = this.cachedGiftItem.mitemcfg.useCond.Find((GoodsUseCond e) => e.key == ConfigGroup.GOODS_VALID_CONDS_KEY_GOLD);
			this.context.text = ColorConst.colorStringA + OTManager.Get("GoldGiftPanelContextTips", new string[]
			{
				ColorConst.colorStringC + config.value * count + "钻石[-]"
			});
			this.costValue = config.value;
		}
	}

	protected override void _Start()
	{
		Pool.GetComponent<UIEventListener>(this.btnEnter).onClick = new UIEventListener.VoidDelegate(this.ClickBtnEnter);
		Pool.GetComponent<UIEventListener>(this.btnCancle).onClick = new UIEventListener.VoidDelegate(this.ClickBtnCancel);
		Pool.GetComponent<UIEventListener>(this.btnClose).onClick = new UIEventListener.VoidDelegate(this.ClickBtnCancel);
	}

	private void ClickBtnEnter(GameObject go)
	{
		if (this.cachedGiftItem != null)
		{
			// Compares gold with one item's cost, since only one item is used below.
			if (PlayerManager.me.gold >= this.costValue)
			{
				ItemManager.UseItemByCfgId(this.cachedGiftItem.mitemcfg.id, 1);
				ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/MainPanel/UseGoldGiftPanel", true);
			}
			else
			{
				TipsManager.ShowOTTip("daily_task_buy_times_recharge", new string[0]);
				// The recharge request names the role panel with "4", the same panel and argument
				// UseItemPanel opens directly.
				CloseParam body = new CloseParam
				{
					name = "UI/Prefab/BackPack/RoleComPanel",
					funEx = "4"
				};
				Facade.Instance.SendNotification("recharge_show_panel", body);
			}
		}
	}

	private void ClickBtnCancel(GameObject go)
	{
		ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/MainPanel/UseGoldGiftPanel", true);
	}
}
