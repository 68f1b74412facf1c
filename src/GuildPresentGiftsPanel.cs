/*
 * Shows one pending guild welcome present, as returned by GuildManager.PeepGuildPresent, with its
 * coin and gold costs and its rewards. Enabling subscribes the two buttons and GuildManager's
 * status event, and disabling removes the same handlers, so the += and -= pairs must stay matched.
 * Every state change goes through _CheckAndUpdate, which redraws when a present exists and the
 * rest count is above zero, and otherwise closes the panel. A button click checks the currency,
 * sends command 40070 with way 1 for coin or 2 for gold, pops the present locally and rechecks, so
 * the panel moves on without waiting for a reply.
 */
using System;
using PrireLin.Managers;
using UnityEngine;

public class GuildPresentGiftsPanel : Panel {

	#region  Fields
	public UILabel titleTxt;

	public UIButton coinBtn;
	public UILabel coinCostTxt;
	public UISprite coinCostIcon;
	public UIButton goldBtn;
	public UILabel goldCostTxt;
	public UISprite goldCostIcon;
	public int txtIconSpace;

	public ClonePrefab coinRewardsClone;
	public UILabel coinRewardsNumTxt;

	public ClonePrefab goldRewardsClone;
	public UILabel goldRewardsNumTxt;

	public UILabel pageTxt;

	public UILabel extraRewardsDescTxt;
	public PhalanxBox extraRewardsList;

	/// <summary>
	/// Cached by _Prepare; the click handlers read the target player id from it.
	/// </summary>
	NetProtocol.GuildPresentInfoResp _info = null;
	#endregion

	#region Methods
	protected override void _OnEnable(){
		base._OnEnable ();	
		Pool.GetComponent<UIEventListener>(coinBtn).onClick += _OnClickCoinBtn;
		Pool.GetComponent<UIEventListener>(goldBtn).onClick += _OnClickGoldBtn;
		EventManager.instance.AddEventListener ( ManagerTemplate<GuildManager>.instance , "GUILD_PRESENT_STATUS_UPDATED" , _OnGuildPresentStautsUpdated);
		_CheckAndUpdate ();
	}
	protected override void _OnDisable(){
		base._OnDisable ();
		Pool.GetComponent<UIEventListener>(coinBtn).onClick -= _OnClickCoinBtn;
		Pool.GetComponent<UIEventListener>(goldBtn).onClick -= _OnClickGoldBtn;
		EventManager.instance.RemoveEventListener ( ManagerTemplate<GuildManager>.instance , "GUILD_PRESENT_STATUS_UPDATED" , _OnGuildPresentStautsUpdated);
	}

	bool _Prepare(){
		_info = ManagerTemplate<GuildManager>.instance.PeepGuildPresent ();
		return _info != null;
	}

	void _UpdateContent(){
		_UpdateTitle ();
		_UpdateCost ();
		_UpdateRewards ();
		_UpdatePage ();
	}
	void _UpdateTitle(){
		// The name and the message are each wrapped in NGUI colour tags, each closed by [-].
		titleTxt.text = "[fff8ad]" + _info.playername + "[-][db9c95]加入了你的公会，赶快去热烈欢迎啦！[-]";
	}

	void _UpdateCost(){
		_UpdateCoinCost ();
		_UpdateGoldCost ();
	}

	void _UpdateRewards(){
		_UpdateCoinPresentRewards ();
		_UpdateGoldPresentRewards ();
		_UpdateExtraPresentRewards ();
	}

	void _UpdatePage(){
		pageTxt.text = ManagerTemplate<GuildManager>.instance.guildPresentInfos.Count + "/" + ManagerTemplate<GuildManager>.instance.guildPresentInfos.Count;
	}

	void _UpdateCoinPresentRewards(){
		var reward = ManagerTemplate<GuildManager>.instance.GetGuildPresentConfig ().outCoinRew;
		coinRewardsClone.instance.GetComponent<CommonItemSlot> ().UpdateSlot (reward.gid, null, true, 1, -1, false);
		coinRewardsNumTxt.text = "x" + reward.number;
	}

	void _UpdateGoldPresentRewards(){
		var reward = ManagerTemplate<GuildManager>.instance.GetGuildPresentConfig ().outGoldRew;
		goldRewardsClone.instance.GetComponent<CommonItemSlot> ().UpdateSlot (reward.gid, null, true, 1, -1, false);
		goldRewardsNumTxt.text = "x" + reward.number;
	}

	void _UpdateExtraPresentRewardsDesc(){
		extraRewardsDescTxt.text = ManagerTemplate<GuildManager>.instance.GetGuildPresentConfig ().print;
	}

	void _UpdateExtraPresentRewards(){
		var rewards = ManagerTemplate<GuildManager>.instance.GetGuildPresentConfig ().outGoldRewEx;
		// The loop indexes rewards by item position, so the box must hold no more items than the
		// rewards list.
		extraRewardsList.Reset (1, rewards.Count, rewards.Count);
		for (int i = 0; i < extraRewardsList.items.Count; ++i) {
			extraRewardsList.items [i].GetComponent<CommonItemSlot> ().UpdateSlot (rewards [i].gid, null, true, rewards[i].number, -1, false);
		}
		_UpdateExtraPresentRewardsDesc ();
	}

	void _UpdateCoinCost(){
		coinBtn.SetButtonLabel (ManagerTemplate<GuildManager>.instance.GetGuildPresentConfig ().coinCost.ToString (), true);
		// Places the icon to the left of the centred cost label: label x minus half its width
		// minus the spacing. For example, x 40, width 60 and spacing 4 give 6. Width is an
		// integer, so a width of 61 also gives 6.
		coinCostIcon.transform.localPosition = new Vector3 (coinCostTxt.transform.localPosition.x - coinCostTxt.width / 2 - txtIconSpace, coinCostIcon.transform.localPosition.y, 1f);
	}

	void _UpdateGoldCost(){
		goldBtn.SetButtonLabel (ManagerTemplate<GuildManager>.instance.GetGuildPresentConfig ().goldCost.ToString (), true);
		goldCostIcon.transform.localPosition = new Vector3 (goldCostTxt.transform.localPosition.x - goldCostTxt.width / 2 - txtIconSpace, goldCostIcon.transform.localPosition.y, 1f);
	}

	void _CheckAndUpdate(){
		if (_Prepare () && ManagerTemplate<GuildManager>.instance.GetRestPresentNum () > 0) {
			_UpdateContent ();
		} else {
			ManagerTemplate<UIManager>.instance.CloseUIPanel (this, true);
		}
	}

	void _OnClickCoinBtn(GameObject go){
		// A cost above the coin balance is refused; a cost equal to the balance may still buy.
		if (ManagerTemplate<GuildManager>.instance.GetGuildPresentConfig ().coinCost > PlayerManager.me.coin) {
			TipsManager.ShowTip (575);
			return;
		}
		int cmd = 40070;
		NetProtocol.DoGuildPresentReq req = new NetProtocol.DoGuildPresentReq ();
		req.playerId = _info.playerid;
		req.way = 1;
		ProtocolManager.Send (cmd, req);
		// Removed locally right after sending, before any server reply.
		ManagerTemplate<GuildManager>.instance.PopGuildPresent ();
		_CheckAndUpdate ();
	}

	void _OnClickGoldBtn(GameObject go){
		if (ManagerTemplate<GuildManager>.instance.GetGuildPresentConfig ().goldCost > PlayerManager.me.gold) {
			TipsManager.ShowTip (574);
			return;
		}
		int cmd = 40070;
		NetProtocol.DoGuildPresentReq req = new NetProtocol.DoGuildPresentReq ();
		req.playerId = _info.playerid;
		req.way = 2;
		ProtocolManager.Send (cmd, req);
		ManagerTemplate<GuildManager>.instance.PopGuildPresent ();
		_CheckAndUpdate ();
	}

	/// <summary>
	/// Server-side status events take the same recheck path as clicks.
	/// </summary>
	void _OnGuildPresentStautsUpdated(params object[] args){
		_CheckAndUpdate ();
	}
	#endregion
}
