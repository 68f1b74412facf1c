/*
 * Panel for buying energy with diamonds. On each init it looks up the VIP purchase limit and the
 * price tier for the next purchase, then fills the labels and the currency display. The buy button
 * either sends a buy request through DungeonsCommand or, when gold is short, opens the charge
 * panel. The panel closes itself in both cases.
 */
using UnityEngine;

public class JingliBuy : Panel
{
	public UILabel txtTitle;
	public UILabel goldCount;
	public UILabel jingliCount;
	public UILabel txtTimes;
	public UIButton buyBtn;
	public ClonePrefab playerMoney;

	private Config.EnergyBuy cfgbuy;
	private int price;
	private int maxBuyTimes;
	private int buyTimes;

	protected override void _FirstInit()
	{
		// The click handler is attached once, on first init, so reopening the panel does not stack
		// listeners.
		Pool.GetComponent<UIEventListener>(buyBtn).onClick = buyJingli;
	}

	protected override void _Init()
	{
		update(ManagerTemplate<DungeonsManager>.instance.nEncounterResp);
	}

	private void update(NetProtocol.AdventureQueryAllResp resp)
	{
		//vip
		maxBuyTimes = ManagerTemplate<DungeonsManager>.instance.GetVipBuyChanceby(PlayerManager.me.vip.ToString());
		// Tier index is buyTimes + 1 cast to byte. With buyTimes at 0, tier 1 is read.
		cfgbuy = ManagerTemplate<DungeonsManager>.instance.GetEnergyBuyCfg((byte)(buyTimes + 1));
		// Only the first price entry is used as the diamond cost.
		price = cfgbuy.price[0].val;
		txtTitle.text = "是否使用" + price+ "钻石兑换精力?";

		goldCount.text = price.ToString();
		jingliCount.text = cfgbuy.value.ToString();
		txtTimes.text = "今日购买次数:" + buyTimes + "/" + maxBuyTimes;

		playerMoney.SetActive (true);
		playerMoney.GetObject<CurrencyOption> ().Init (CurrencyParam.Create(Config.ConfigGroup.PLAYER_CURRENCY_GOLD,PlayerManager.me.gold),false,false,false);
	}

	private void buyJingli(GameObject go)
	{
		// Compares gold with the price shown in the label, so both use the same tier.
		if (PlayerManager.me.gold >= price) {
			NetProtocol.AdventureBuyEnergyReq req = new NetProtocol.AdventureBuyEnergyReq ();
			req.type = 1;
			req.num = 1;
			// Sent with the literal type "ENCOUNTER_BUY_REQ" under DungeonsCommand.NAME, buying
			// one unit of type 1.
			PureMVC.Patterns.Facade.Instance.SendNotification (DungeonsCommand.NAME, req, "ENCOUNTER_BUY_REQ");
		}else{
			CloseParam para = new CloseParam ();
			para.name = "UI/Prefab/Dungeons/FloorPanel";
			// The close parameters name the floor panel with funEx "3" for the charge panel to
			// use.
			para.funEx = "3";
			JumpChargePanel.Show (para);
		}


		// Runs after either branch, so the panel always closes on click.
		ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/Dungeons/JingliBuy", true);
	}
}
