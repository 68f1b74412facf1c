/*
 * Shows and drives the experience find-back view. UpdateData takes either a hang-state response,
 * which switches the start and stop buttons, or a reward entry, which fills the time, gold, coin
 * and experience fields. OnEnable replays the responses cached in NewActivityManager through
 * UpdateData. The three claim buttons send a find-back request of type 0, 1 or 2. The two paid
 * buttons first compare the player's gold or coin with the entry's amount and check the VIP level
 * the manager reports.
 */
using UnityEngine;
using PrireLin.Managers;
using NetProtocol;

public class ExpFindView : UIViewBase, IViewDataUpdate {

	public enum UpdateType
	{
		State,
		Update
	}

	public UISlider sliderExpBar;
	public UILabel txtExp;
	public UILabel txtGold;
	public UILabel txtCoin;
	public UILabel txtTime;
	public UIButton btn4;
	public UIButton btn2;
	public UIButton btn1;
	public UIButton btnStop;
	public UIButton btnStart;

	PlayerStartHangResp resp;
	IdReward infoResp;
	#region IViewDataUpdate Members

	/// <summary>
	/// args[0] must be an UpdateType and args[1] the matching response: PlayerStartHangResp for
	/// State, IdReward for Update.
	/// </summary>
	public bool UpdateData(params object[] args)
	{
		if (UpdateType.State == (UpdateType)args[0])
		{
			resp = args[1] as PlayerStartHangResp;
			// is_hang 1 shows only Stop and 0 shows only Start; any other value hides both.
			btnStop.gameObject.SetActive(resp.is_hang == 1);
			btnStart.gameObject.SetActive(resp.is_hang == 0);
		}
		else if (UpdateType.Update == (UpdateType)args[0])
		{
			infoResp = args[1] as IdReward;
			UpdateTime();
			txtGold.text = infoResp.gold.ToString();
			txtCoin.text = infoResp.coin.ToString();
			if (infoResp.goods == null || infoResp.goods.Length == 0)
			{
				txtExp.text = "0";
				sliderExpBar.value = 0.0f;
			}
			else
			{
				txtExp.text = infoResp.goods[0].num.ToString();

				// The value is doubled before dividing by 86400: times 21600 gives 21600 × 2 /
				// 86400 = 0.5, and times 43200 gives 1.0.
				sliderExpBar.value = infoResp.times * 2.0f / (24.0f * 60 * 60);
			}
		}
		return true;
	}

	private void UpdateTime() {
		txtTime.text=TimeManager.TimeFormatFullShow(infoResp.times);
	}
	/// <summary>
	/// Reformats the same infoResp.times every frame once an entry has arrived; the value only
	/// changes when UpdateData receives a new entry.
	/// </summary>
	void Update () {
		if (infoResp == null) {
			return;
		}
		UpdateTime();		
	}

	#endregion

	private void OnEnable()
	{
		// Only the reward entry with id 0 is used, the same id that ReqFindExpBack sends.
		PlayerFindBackInfoResp info = NewActivityManager.instance.findBackInfoResp;

		if (info != null)
		{
			foreach (IdReward reward in info.id_reward)
			{
				if (reward.id == 0)
				{
					UpdateData(UpdateType.Update, reward);
				}
			}
		}

		if (NewActivityManager.instance.playerStartHangResp != null)
		{
			UpdateData(UpdateType.State, NewActivityManager.instance.playerStartHangResp);
		}
	}

	// Use this for initialization
	void Start () {
		
		btn1.GetComponent<UIEventListener>().onClick = OnClickBtn1;
		btn2.GetComponent<UIEventListener>().onClick = OnClickBtn2;
		btn4.GetComponent<UIEventListener>().onClick = OnClickBtn4;
		btnStop.GetComponent<UIEventListener>().onClick = OnClickBtnStop;
		btnStart.GetComponent<UIEventListener>().onClick = OnClickBtnStart;
	}

	private void OnClickBtnStart(GameObject go)
	{
		PlayerStartHangReq req = new PlayerStartHangReq();
		req.is_hang = 1;
		ProtocolManager.instance.SendMessage(CommandCode.PLAYER_START_HANG_REQ, req);
	}
	private void OnClickBtnStop(GameObject go)
	{
		PlayerStartHangReq req = new PlayerStartHangReq();
		req.is_hang = 0;
		ProtocolManager.instance.SendMessage(CommandCode.PLAYER_START_HANG_REQ, req);
	}
	private void OnClickBtn4(GameObject go)
	{
		// The comparison is strictly greater: gold equal to the entry's gold amount counts as not
		// enough and opens the charge panel.
		if (PlayerManager.me.gold > infoResp.gold)
        {
            int? availableVip = null;
            availableVip = NewActivityManager.instance.GetDiamondExpFindBackAvailableVip();
            string desc;
            CloseParam close = new CloseParam() { name = "UI/Prefab/DailyActivity/DailyActivityPanel", funEx = "2" };

            // A null VIP level from the manager is shown as a configuration error, and a level
            // above the player's prompts a VIP upgrade; otherwise the diamond find-back (type 2)
            // is sent.
            if (!availableVip.HasValue)
            {
                desc = "数据配置错误，无法找到功能开启VIP等级";
                JumpVIPPanel.Show(desc, close);
            }
            else if(availableVip.Value > PlayerManager.me.vip)
            {
                desc = OTManager.instance.GetOT("vip_too_low_for_function", "钻石经验找回") + "\n" + OTManager.instance.GetOT("level_up_vip_to_activate_function", availableVip.Value.ToString());
                JumpVIPPanel.Show(desc, close);
            }
            else
            {
                ReqFindExpBack(2);
            }
        }
		else
		{
			CloseParam close = new CloseParam() { name = "UI/Prefab/DailyActivity/DailyActivityPanel", funEx = "2" };
			JumpChargePanel.Show(close);
		}
	}
	private void OnClickBtn2(GameObject go)
	{
		// Same checks as the diamond button but against coin, with find-back type 1; too little
		// coin shows tip 260 instead of a charge panel.
		if (PlayerManager.me.coin > infoResp.coin)
        {
            int? availableVip = null;
            availableVip = NewActivityManager.instance.GetCoinExpFindBackAvailableVip();
            string desc;
            CloseParam close = new CloseParam() { name = "UI/Prefab/DailyActivity/DailyActivityPanel", funEx = "2" };

            if (!availableVip.HasValue)
            {
                desc = "数据配置错误，无法找到功能开启VIP等级";
                JumpVIPPanel.Show(desc, close);
            }
            else if (availableVip.Value > PlayerManager.me.vip)
            {
                desc = OTManager.instance.GetOT("vip_too_low_for_function", "金币经验找回") + "\n" + OTManager.instance.GetOT("level_up_vip_to_activate_function", availableVip.Value.ToString());
                JumpVIPPanel.Show(desc, close);
            }
            else
            {
                ReqFindExpBack(1);
            }
        }
		else
		{
			TipsManager.ShowTip(260);
		}
	}
	private void OnClickBtn1(GameObject go)
	{
		// The free find-back (type 0) has no cost or VIP check.
		ReqFindExpBack(0);
	}

	private void ReqFindExpBack(int type)
	{
		PlayerRewardFindBackReq reqTemp = new PlayerRewardFindBackReq();
		reqTemp.id = 0; // 0 经验
		reqTemp.type = (byte)type; // 0 免费 1 金币 2 钻石
		ProtocolManager.instance.SendMessage (CommandCode.PLAYER_REWARD_FIND_BACK_REQ,reqTemp);
	}
}
