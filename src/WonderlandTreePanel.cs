/*
 * Guild tree panel. It shows tree level, height, remaining coin and item cultures, coin and
 * diamond prices, the item culture list through GoodsItemCreater, fruits through FuirtCreater,
 * weekly height progress and weekly reward chests. Start wires the buttons, fills the weekly
 * height labels once, draws everything and subscribes to GuildManager's UPDATE_GUILD_TREEE event,
 * which triggers a redraw; OnDestroy unsubscribes. Both pour buttons share one handler that
 * branches on the clicked object and uses the coin and diamond configs cached by UpdatePanel.
 * Reward chests either claim a reward or show its item tip, depending on the server status.
 */
using System;
using System.Collections.Generic;
using Config;
using PrireLin.Managers;
using UnityEngine;
using NetProtocol;

public class WonderlandTreePanel : MonoBehaviour {

	/// <summary>
	/// Values 0, 1 and 2 are compared with the byte status of each weekly reward.
	/// </summary>
	public enum RewardState{
		INIT,
		CANGET,
		HASGET,
	}


	public UILabel txtTreeLevel;//仙境之树等级
	public UILabel txtTreeHigh;//仙境之树当前高度
	public UILabel txtMoneyPay;//金币操作的价格
	public UILabel txtDiamondPay;//钻石操作的价格
	public UILabel txtCultTimes;//道具培育剩余次数
	public UILabel coinCultTimes;//金币培育剩余次数
	public UIButton btnMoneyPour;//金币培育按钮
	public UIButton btnDiamondPour;//钻石培育按钮
	public UISlider weekHighSlider;//周树高
	public List<UILabel> txtHighList;//当前等级的全部每周成长树木高度标签
	public List<UIButton> btnReward;//每周奖励btn
	public GoodsItemCreater itemCreater;
	public FuirtCreater fuirtCreater;
	public List<GameObject> needHidedEffects;
	public GameObject pourEffects;
	public GameObject treeNormalEffect;

	/// <summary>
	/// Set by UpdatePanel for the current tree level and read by pour clicks; each is null until
	/// UpdatePanel has found a matching row.
	/// </summary>
	Config.GuildTreeCfg cfgCoin;
	Config.GuildTreeCfg cfgDiamond;


	void Start(){
		InitListener ();
		InitTreeHighLevel ();
		UpdatePanel ();

		EventManager.instance.AddEventListener(ManagerTemplate<GuildManager>.instance, "UPDATE_GUILD_TREEE", _OnGuildTreeUpdated);
	}

	void Dispose()
	{
		EventManager.instance.RemoveEventListener (ManagerTemplate<GuildManager>.instance, "UPDATE_GUILD_TREEE", _OnGuildTreeUpdated);
	}

	void OnDestroy()
	{
		Dispose ();
	}

	void OnEnable()
	{
		for (int i = 0; i < needHidedEffects.Count; i++) {
			needHidedEffects[i].SetActive(false);
		}
		// Clears the start points that GoodsItem rows queue on use.
		ManagerTemplate<GuildManager>.instance.fruitSeedLocalPositions.Clear();
	}

	void InitListener()
	{
		// Assignment replaces any handler already on the listener.
		Pool.GetComponent<UIEventListener>(btnMoneyPour).onClick = OnClickBtnPour;
		Pool.GetComponent<UIEventListener>(btnDiamondPour).onClick = OnClickBtnPour;
		for (int i = 0; i < btnReward.Count; i++) {
			Pool.GetComponent<UIEventListener>(btnReward[i]).onClick = OnClickBtnReward;
		}
	}

	void InitTreeHighLevel()
	{
		List<GuildTreeWeekRewardCfg> cfgs = ManagerTemplate<GuildManager>.instance._GuildTreeWeekRewardTbl.data;
		for (int i = 0; i < txtHighList.Count; i++) {
			if(i < cfgs.Count)
			{
				// Stored heights are shown divided by 100 with two decimals; for example, 1234
				// shows as 12.34.
				txtHighList[i].text = Math.Round(cfgs[i].height / 100.0, 2).ToString("0.00") + "米";
			}
		}
	}
		
	void OnClickBtnReward(GameObject go)
	{
		NetProtocol.GuildTreeInfoResp info = ManagerTemplate<GuildManager>.instance.guildTreeInfo;
		// The chest index is the button's position in btnReward, matched with the same index in
		// the server reward array.
		var index = btnReward.FindIndex(e=>e.gameObject == go);
		if (index != -1 && index < info.info.rewards.Length) {
			bool hasCanGet = (info.info.rewards[index].status == (byte)RewardState.CANGET);
			if (hasCanGet)
			{
				NetProtocol.GuildTreeRewardReq req = new NetProtocol.GuildTreeRewardReq();
				req.rewardId = info.info.rewards[index].rewrad_id;
				ProtocolManager.instance.SendMessage(CommandCode.GUILD_TREE_REWARD_REQ, req);
			}
			else
			{
				// Any chest not in the claimable state shows the first reward item of the matching
				// weekly config.
				ShowGoodsTips(info.info.rewards[index].rewrad_id);
			}
		}
	}

	void ShowGoodsTips(int id)
	{
		var cfg = ManagerTemplate<GuildManager>.instance._GuildTreeWeekRewardTbl.data.Find(e => e.id == id);
		if (cfg != null)
		{
			NewNormalTips newtips = ManagerTemplate<UIManager>.instance.CreateTips();
			newtips.ShowTips(cfg.rewards[0].goodsId);
		}
	}

	void OnClickBtnPour(GameObject go)
	{
		if (IsHasPour())
		{
			TipsManager.ShowTip("今天已经浇灌过了！");
			return;
		}
		NetProtocol.GuildTreeCultureReq req = new NetProtocol.GuildTreeCultureReq();
		if (go == btnMoneyPour.gameObject)
		{
			// Refuses only when the balance is below the price.
			if (PlayerManager.PlayerVO.coin < cfgCoin.num)
			{
				TipsManager.ShowOTTip("creat_guild_less_coin");
				return;
			}
			req.type = (byte)cfgCoin.costType;
			req.cost_id = cfgCoin.costId;
		}
		else
		{
			if (PlayerManager.PlayerVO.gold < cfgDiamond.num)
			{
				TipsManager.ShowOTTip("daily_task_buy_times_recharge");
				return;
			}
			req.type = (byte)cfgDiamond.costType;
			req.cost_id = cfgDiamond.costId;
		}
		if (IsCanUse(req.type, req.cost_id))
		{
			// The effect starts only when the request is actually sent.
			pourEffects.SetActive(true);
			ProtocolManager.instance.SendMessage(CommandCode.GUILD_TREE_CULTURE_REQ, req);
		}
	}

	bool IsHasPour()
	{
		NetProtocol.GuildTreeInfoResp cultureInfo = ManagerTemplate<GuildManager>.instance.guildTreeInfo;
		// Returns true when either coin or diamond cultures are used up, so running out of one
		// blocks both buttons.
		if (cultureInfo.info.coin_surplus_times <= 0 || cultureInfo.info.diamond_surplus_times <= 0)
		{
			return true;
		}
		return false;
	}

	bool IsCanUse(byte type, int costId)
	{
		NetProtocol.GuildTreeInfoResp info = ManagerTemplate<GuildManager>.instance.guildTreeInfo;

		var cfg = ManagerTemplate<GuildManager>.instance._GuildTreeTbl.data.Find(e => e.level == info.info.level && e.costType == type && e.costId == costId);
		var fruitNumCfg = ManagerTemplate<GuildManager>.instance._GuildTreeFruitNumMaxTbl.data.Find(e => e.lv == info.info.level);
		if (cfg != null && fruitNumCfg != null)
		{
			// Same cap rule as in GoodsItem: yielded, consumed and existing fruits together must
			// not exceed the level maximum.
			if (cfg.fruitNum + NeedFruitNum(cfg) + info.info.fruits.Length <= fruitNumCfg.num)
			{
				return true;
			}
			else
			{
				TipsManager.ShowTip("果实数量已经达到最大值！");
				return false;
			}
		}
		return false;
	}

	int NeedFruitNum(Config.GuildTreeCfg cfg)
	{
		int sum = 0;
		for (int i = 0; i < cfg.needFruits.Count; i++)
		{
			sum += cfg.needFruits[i].num;
		}
		return sum;
	}
		
	void _OnGuildTreeUpdated(params object[] args)
	{
		UpdatePanel ();	
	}

	public void UpdatePanel()
	{
		NetProtocol.GuildTreeInfoResp info = ManagerTemplate<GuildManager>.instance.guildTreeInfo;
		if (info != null) {
			var maxNumCfg = ManagerTemplate<GuildManager>.instance._GuildTreeFruitNumMaxTbl.data.Find(e => e.lv == info.info.level);
			txtTreeLevel.text = "仙境之树 " + info.info.level + "级";
			txtTreeHigh.text = "高度 " + Math.Round(info.info.height / 100.0, 2).ToString("0.00") + "米";
			// Shows remaining uses over the level's maximum, for item and coin cultures.
			txtCultTimes.text = info.info.goods_surplus_times + "/" + maxNumCfg.goodsCaltureMaxTimes;
			coinCultTimes.text = info.info.coin_surplus_times + "/" + maxNumCfg.coinCaltureMaxTimes;

			cfgCoin = ManagerTemplate<GuildManager>.instance._GuildTreeTbl.data.Find (e => e.level == info.info.level && e.costType == ConfigGroup.GUILD_TREE_COST_TYPE_COIN);
			if (cfgCoin != null)
			{
				string green = "[ff4848]";
				string end = "[-]";
				// A balance at or below the price wraps the price in an NGUI colour tag.
				if (PlayerManager.me.coin <= cfgCoin.num)
				{
					txtMoneyPay.text = green + cfgCoin.num.ToString() + end;
				}
				else
				{
					txtMoneyPay.text = cfgCoin.num.ToString();
				}
			}
			cfgDiamond = ManagerTemplate<GuildManager>.instance._GuildTreeTbl.data.Find (e => e.level == info.info.level && e.costType == ConfigGroup.GUILD_TREE_COST_TYPE_GOLD);
			if (cfgDiamond != null)
			{
				string green = "[ff4848]";
				string end = "[-]";
				if (PlayerManager.me.gold <= cfgDiamond.num)
				{
					txtDiamondPay.text = green + cfgDiamond.num.ToString() + end;
				}
				else
				{
					txtDiamondPay.text = cfgDiamond.num.ToString();
				}
			}

			//更新道具培育列表
			List<Config.GuildTreeLevelCfg> cfgs = ManagerTemplate<GuildManager>.instance.GetGuildTreeLevelByTreeLv(info.info.level, ConfigGroup.GUILD_TREE_COST_TYPE_GOODS);
			if (cfgs != null) {
				itemCreater.Create (cfgs);
			}

			//创建果实
			NetProtocol.GuildTreeFruitsInfo[] fruits = info.info.fruits;
			if (fruits != null) {
				fuirtCreater.Create (fruits);
			}

			//更新每周奖励
			List<GuildTreeWeekRewardCfg> cfgs3 = ManagerTemplate<GuildManager>.instance._GuildTreeWeekRewardTbl.data;
			// The last weekly row's height counts as full scale. Multiplying by 1.0f makes the
			// division floating point, so 300 of 1200 gives 0.25. The table must not be empty.
			float sliderValue = info.info.week_height * 1.0f / cfgs3[cfgs3.Count-1].height;
			weekHighSlider.value = sliderValue;
			for (int i = 0; i < btnReward.Count; i++) {
				if(i < info.info.rewards.Length){
					// The chest index is passed one-based.
					ChangeBtnSprite(btnReward[i],info.info.rewards[i].status,i+1);
				}
			}
		}
	}

	void ChangeBtnSprite(UIButton btn, byte rewardStatus, int index)
	{
		// Index 2 gives BH_baoxiang2, and a claimed chest appends the index again, giving
		// BH_baoxiang22.
		string res = "BH_baoxiang" + index;
		if (rewardStatus == (byte)RewardState.HASGET)
		{
			res += index;
		}
		btn.normalSprite = res;
		btn.pressedSprite = res;
		btn.hoverSprite = res;
	}

}
