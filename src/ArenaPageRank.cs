/*
 * Drives the arena rank page, showing the player's points, rank, win streak, remaining challenge
 * chances and fight log, and filling the opponent cards. It also runs the refresh cooldown and the
 * buy-chance sub-page. Data comes in from ArenaManager and protocol responses through the public
 * Update methods. Button clicks either open other UI panels or send PureMVC notifications to
 * ArenaCommand. The refresh button's state is recomputed every second from
 * ArenaManager.lastRefreshCD and server time, so the cooldown keeps running while the page is
 * hidden. The buy-chance sub-page is opened by ShowBuyChance and is hidden again by the buy,
 * cancel and close clicks.
 */
using UnityEngine;
using System.Collections.Generic;

using PrireLin.Managers;
using PureMVC.Patterns;

public class ArenaPageRank : MonoBehaviour {

	public UIButton btnAddChance;
	public UIButton btnCheckRank;
	public UIButton btnCheckReward;
	public UIButton btnGotoMall;
	public UIButton btnRefresh;
	
	public UILabel txtPoint;
	public UILabel txtChance;
	public UILabel txtMyRank;
	public UILabel txtWinTimes;
	public UILabel txtRecord;

	public ArenaPlayerSnapshot selfSnapshot;
	public List<ArenaPlayerSnapshot> playerSnapshotlist = new List<ArenaPlayerSnapshot>();

	public GameObject SubPageBuyChance;
	public UIButton btnBuyChance;
	public UIButton btnCancelBuyChance;
	public UIButton btnCloseSubPage2;
	public UILabel txtBuyChanceHint1;
	public UILabel txtBuyChanceHint2;
	
	/// <summary>
	/// Seconds left on the refresh cooldown, recomputed on each UpdateRefreshCD tick.
	/// </summary>
	private long cdTime;
	private bool isFirst = true;
	// Use this for initialization
	void Start () {
		// Listeners are wired once here; the ArenaManager event listener keeps txtChance in step
		// when the challenge count changes elsewhere.
		Pool.GetComponent<UIEventListener>(btnGotoMall).onClick = OnClickGotoMall;
		Pool.GetComponent<UIEventListener>(btnAddChance).onClick = OnClickbtnAddChance;
		Pool.GetComponent<UIEventListener>(btnCheckRank).onClick = OnClickbtnCheckRank;
		Pool.GetComponent<UIEventListener>(btnCheckReward).onClick = OnClickbtnCheckReward;
		Pool.GetComponent<UIEventListener>(btnRefresh).onClick = OnClickbtnRefresh;
		Pool.GetComponent<UIEventListener>(btnBuyChance).onClick = OnClickbtnBuyChance;
		Pool.GetComponent<UIEventListener>(btnCancelBuyChance).onClick = OnClickbtnCancelBuyChance;
		// The sub-page's close button shares the cancel handler, so both only hide the sub-page
		// and send no request.
		Pool.GetComponent<UIEventListener>(btnCloseSubPage2).onClick = OnClickbtnCancelBuyChance;
		EventManager.instance.AddEventListener(ArenaManager.instance,"ARENA_CHALLENGE_CHANCE_UPDATE",_OnArenaChallengeChanceUpdate);
	}
	
	void _OnArenaChallengeChanceUpdate (params object[] args)
	{
		// Reads the count from ArenaManager.ArenaInfo and ignores the event arguments.
		txtChance.text = "今日次数" + ArenaManager.instance.ArenaInfo.remain_count.ToString() + "次";
	}

	void OnClickbtnRefresh(GameObject go)
	{
		// The button is disabled at once so it cannot be clicked again before the next
		// UpdateRefreshCD tick recomputes its state from the manager's timestamp.
		btnRefresh.SetButtonLabel("60秒",true);
		btnRefresh.isEnabled = false;
		ManagerTemplate<ArenaManager>.instance.RefreshArenaInfo();
	}
	
	void OnEnable () {
		// The cooldown is polled once per second, with the first tick one second after enabling.
		InvokeRepeating("UpdateRefreshCD",1,1);
		// The hint number is 1 when a reward can be taken and 0 otherwise.
		btnCheckReward.hint.SetHintNum(ManagerTemplate<ArenaManager>.instance.HasArenaRewardTake() == false ? 0 : 1);
	}
	
	void UpdateRefreshCD()
	{
		// A zero timestamp means no refresh has been made, so the button is enabled without
		// computing a cooldown.
		if (ManagerTemplate<ArenaManager>.instance.lastRefreshCD == 0) {
			btnRefresh.SetButtonLabel("刷  新",true);
			btnRefresh.isEnabled = true;
			return;
		}
		// The cooldown ends 60 seconds after lastRefreshCD. For example, lastRefreshCD 1000 at
		// server time 1045 gives 15, so the label shows 15 seconds and the button stays disabled.
		// From time 1060 on, cdTime is 0 or less and the button is re-enabled.
		cdTime = ManagerTemplate<ArenaManager>.instance.lastRefreshCD + 60 - ManagerTemplate<TimeManager>.instance.CurServerTimeSec();
		if (cdTime > 0) {
			btnRefresh.SetButtonLabel(cdTime.ToString()+"秒",true);
			btnRefresh.isEnabled = false;
		} else {
			btnRefresh.SetButtonLabel("刷  新",true);
			btnRefresh.isEnabled = true;
		}
	}
	
	public void UpdatePlayerInfo ()
	{
		// Points are formatted through SimpleCalculator.FormatNum_Tenthousand with the "f2"
		// format.
		txtPoint.text = SimpleCalculator.FormatNum_Tenthousand (PlayerManager.me.cross_fight_point,"f2");
	}
	
	public void UpdatePageRank(NetProtocol.ClashInfoResp info)
	{
		txtPoint.text = SimpleCalculator.FormatNum_Tenthousand (PlayerManager.me.cross_fight_point,"f2");
		// With a null response, only the points and the self snapshot are refreshed.
		if (info != null) {
			if (txtMyRank != null) {
				// A rank of 999 shows as a number, while a rank of 1000 or more shows the
				// localized ARENA_RANK_OUT text.
				if (info.rank < 1000) {
					txtMyRank.text = "我的排名：" + info.rank.ToString();
				} else {
					txtMyRank.text = "我的排名：" + OTManager.instance.GetOT("ARENA_RANK_OUT");
				}
			}			
			if (txtWinTimes != null) {
				txtWinTimes.text = info.win_count.ToString() + " 连胜";
			}
			
			if (txtChance != null) {
				if (info.remain_count > 0) {
					txtChance.text = "今日次数" + info.remain_count.ToString() + "次";
				} else {
					txtChance.text = "今日次数" + info.remain_count.ToString() + "次";
				}
			}
			
			if (txtRecord != null) {
				// The log comes from ArenaManager's stored list, not from the response.
				txtRecord.text = FormatFightRecord (ManagerTemplate<ArenaManager>.instance.ArenaFightLogList);
			}	
			
			UpdateGetRankHint ();		
		}

		// Runs whether or not info is null, and takes UpdatePlayerSnapshot's own-player branch
		// because PlayerManager.me is passed.
		selfSnapshot.UpdatePlayerSnapshot (PlayerManager.me);
	}
	
	public void UpdateGetRankHint()
	{
		// Sets the hint status, whereas OnEnable sets the hint number.
		if (ManagerTemplate<ArenaManager>.instance.HasArenaRewardTake() == true) {
			btnCheckReward.hint.status = 1;
		} else {
			btnCheckReward.hint.status = 0;
		}
	}
	
	string FormatFightRecord(List<NetProtocol.ClashFightLog> loglist)
	{
		string str = string.Empty;
		// Each log becomes one line ending in a newline. Logs whose way is neither 1 nor 2 are
		// dropped, and an empty list gives an empty string.
		if (loglist.Count > 0) {
			foreach (var log in loglist) {
				switch (log.way) {
				case 1:
					str += FormatRecord (log,"ARENA_LOG_FORMAT_1") + "\n";
					break;
				case 2:
					str += FormatRecord (log,"ARENA_LOG_FORMAT_2") + "\n";
					break;
				}
			}
		}
		return str;
	}
	
	/// <summary>
	/// way is the OT key of the line format, not the numeric way of the log.
	/// </summary>
	string FormatRecord(NetProtocol.ClashFightLog log,string way)
	{
		string str = string.Empty;
		if (log != null) {
			string str1 = string.Empty;
			string str2 = string.Empty;
			// Result 1 pairs ARENA_SUB_LOG_1 with a rank-up text and result 2 pairs
			// ARENA_SUB_LOG_2 with a rank-down text; any other result leaves both parts empty.
			switch (log.result) {
			case 1:
				str1 = OTManager.instance.GetOT("ARENA_SUB_LOG_1");
				str2 = OTManager.instance.GetOT("ARENA_SUB_LOG_RANKUP",new string[]{log.new_rank.ToString()});
				break;
			case 2:
				str1 = OTManager.instance.GetOT("ARENA_SUB_LOG_2");
				str2 = OTManager.instance.GetOT("ARENA_SUB_LOG_RANKDOWN",new string[]{log.new_rank.ToString()});
				break;
			}
			
			// An is_rank_change of 2 replaces the rank text with the no-change text, whatever the
			// result.
			if (log.is_rank_change == 2) {
				str2 = OTManager.instance.GetOT("ARENA_SUB_LOG_RACKNOCHANGE");
			}
			
			System.DateTime time = TimeManager.GetTime(log.time.ToString());
			string minute = time.Minute.ToString();
			// Minutes are padded to two digits, e.g. 5 becomes "05"; month, day and hour are left
			// unpadded.
			if (time.Minute < 10) {
				minute = "0" + time.Minute.ToString();
			}
			
			// The format receives seven arguments in this order: month, day, hour, minute,
			// opponent name, result text, rank text.
			str = OTManager.instance.GetOT (way,
			                                new string[]{time.Month.ToString(),time.Day.ToString(),time.Hour.ToString(),minute,log.opp_name,str1,str2});
		}
		return str;
	}
	//批量更新对手数据
	public void UpdateTargetSnapshot(List<NetProtocol.ClashFightList> targetList)
	{
		//先隐藏
		foreach (var o in playerSnapshotlist) {
			// Every card is hidden first, so cards past the new target count stay hidden.
			if (o != null) {
				o.gameObject.SetActive(false);
			}
		}
		//更新信息逻辑
		if (targetList.Count > 0) {
			// Card o shows target o, so the order of targetList decides the order of the cards.
			for (int o = 0; o < targetList.Count; ++o) {
				if (playerSnapshotlist[o] != null) {
					playerSnapshotlist[o].gameObject.SetActive(true);
					playerSnapshotlist[o].UpdateSnapShotBaseInfo(targetList[o]);
				}
			}
		}
	}
	
	void OnClickGotoMall(GameObject go)
	{
		isFirst = false;
		// Clears the mall button's hint, and passes the arena panel path as the close param when
		// the shop panel opens.
		btnGotoMall.hint.status = 0;
		CloseParam closeparam = new CloseParam();
		closeparam.name = "UI/Prefab/Arena/ArenaPanel";
		
		ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Npc/ShopComPanel",true,"6",0,closeparam);
	}
	
	void OnClickbtnAddChance(GameObject go)
	{
		// Players without VIP get the buy-VIP prompt. VIP players get the purchase sub-page when
		// CanBuyChallengeChance allows it, and the upgrade-VIP prompt otherwise.
		if (PlayerManager.me.vip > 0) {
			if (ArenaManager.instance.CanBuyChallengeChance()) {
				ShowBuyChance ();			
			} else {
				ShowUpVip ();			
			}		
		} else {
			ShowBuyVip();		
		}		
	}
	
	public void ShowBuyChance ()
	{
		SubPageBuyChance.SetActive (true);
		// The cost comes from CalBuyChallengeChanceCost, and the second hint shows buy_count from
		// ArenaInfo.
		var cost = ArenaManager.instance.CalBuyChallengeChanceCost();
		txtBuyChanceHint1.text = OTManager.instance.GetOT ("ARENA_BUY_CHALLENGE_CHANCE_HINT_1",new string[]{cost.ToString()});
		txtBuyChanceHint2.text = OTManager.instance.GetOT ("ARENA_BUY_CHALLENGE_CHANCE_HINT_2",new string[]{ArenaManager.instance.ArenaInfo.buy_count.ToString()});
	}
	
	public void ShowUpVip ()
	{
		string str = string.Empty;
		
		// Below VIP_MAX_LV, or at level 98, the next level from GetNextVip is suggested, and a
		// negative result gives only the low-VIP text. At any other level the max and low texts
		// are joined.
		if (PlayerManager.me.vip < (int)VipManager.VIP_MAX_LV || PlayerManager.me.vip == 98) {
			var next = ArenaManager.instance.GetNextVip();
			if (next >= 0) {
				str = OTManager.instance.GetOT ("ARENA_VIP_ZERO") + "\n" + OTManager.instance.GetOT ("ARENA_VIP_BUY_HINT",new string[]{next.ToString()});
			} else {
				str = OTManager.instance.GetOT ("ARENA_VIP_LOW");
			}
		} else {
			str = OTManager.instance.GetOT ("ARENA_VIP_MAX") + "\n" + OTManager.instance.GetOT ("ARENA_VIP_LOW");
		}
		
		JumpVIPPanel.Show (str,null);
	}
	
	public void ShowBuyVip ()
	{
		// The hint passes 1 as the suggested VIP level.
		string str = OTManager.instance.GetOT ("ARENA_VIP_ZERO") + "\n" + OTManager.instance.GetOT ("ARENA_VIP_BUY_HINT",new string[]{"1"});
		JumpVIPPanel.Show (str,null);
	}
	
	void OnClickbtnCheckRank(GameObject go)
	{
		ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Billboard/BillboardPanel",true,"6",0,null);
	}
	
	void OnClickbtnCheckReward(GameObject go)
	{
		ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Arena/ArenaRewardPanel");
	}
	
	void OnClickbtnGetReward(GameObject go)
	{
		Facade.Instance.SendNotification(ArenaCommand.NAME,null,"ARENA_GET_RANK_REWARD");
	}
	
	void OnClickbtnBuyChance(GameObject go)
	{
		//判断cost
		if (PlayerManager.me.gold >= ArenaManager.instance.CalBuyChallengeChanceCost()) {
			// When gold covers the cost, a request for one chance goes through ArenaCommand;
			// either way the sub-page is then hidden.
			NetProtocol.ClashBuyCountReq req = new NetProtocol.ClashBuyCountReq();
			req.buy_count = 1;
			Facade.Instance.SendNotification (ArenaCommand.NAME,req,"ARENA_REQ_BUY_CHALLENGE_CHANCE");
			SubPageBuyChance.SetActive (false);
		} else {
			// Otherwise tip 232 is shown and the charge panel opens with the arena panel path as
			// its close param.
			TipsManager.ShowTip (232);
			CloseParam closeparam = new CloseParam();
			closeparam.name = "UI/Prefab/Arena/ArenaPanel";
			
			JumpChargePanel.Show (closeparam);
			SubPageBuyChance.SetActive (false);
		}
	}
	
	void OnClickbtnCancelBuyChance(GameObject go)
	{
			SubPageBuyChance.SetActive (false);
	}
}
