/*
 * Shows the weekly recharge ranking with tabs for the current and previous week. OnEnable
 * registers for WEEK_CHARGE_RANK_RESP and sends a weekly info request with argument 0. When a
 * response arrives, RespCom reads both weeks from NewActivityManager and loads activity config 3
 * once both exist. It then draws the header, the previous week's winner, the current list and the
 * player's own rank. The tab buttons swap the list between the stored responses and toggle their
 * highlight sprites and labels. The goto button opens the recharge panel with a CloseParam naming
 * the festival panel's weekly tab.
 */
using NetProtocol;
using Config;
using PrireLin.Managers;

public class WeeklyRechargeView : UIViewBase
{
	public UIButton nNowRankBt;
	public UISprite nClickNowSp;
	public UILabel nClickNowLabel;
	
	public UIButton  nBefRankBt;
	public UISprite nClickBefSp;
	public UILabel nClickBefLabel;
	
	public UIButton nGotoBt;
	public UILabel nActDestxt;
	public UILabel nSubDestxt;
	public UILabel nRewardDestxt;
	public UILabel nActTimetxt;
	
	public UILabel nWingNametxt;
	public UITexture nWingTex;
	TextureAssetLoader picLoader;
	public UILabel nMyRankLabel,nMyRechargeLabel;
	
	public WeeklyRankInfoView  nRankInfo;
	
	Config.NewRechargeConsumeActivityConfig cfg;
	
	WeekChargeRankResp Resp_Now;
	WeekChargeRankResp Resp_Last;
	
    void Start()
	{
		UIEventListener.Get(nGotoBt.gameObject).onClick= GotoRechargePanel;
		UIEventListener.Get(nNowRankBt.gameObject).onClick = WeeklyNowRank;
		UIEventListener.Get(nBefRankBt.gameObject).onClick = WeeklyBefRank;
	}
	
	/// <summary>
	/// Looks up the TextureAssetLoader on the texture on every access, and adds one if it is
	/// missing, so callers always get a loader.
	/// </summary>
	TextureAssetLoader PicAssetLoader
    {
        get
        {
			picLoader = nWingTex.GetComponent<TextureAssetLoader>();
            if(picLoader == null)
            {
                picLoader = nWingTex.gameObject.AddComponent<TextureAssetLoader>();
            }
            return picLoader;
        }
    }
	
	void GotoRechargePanel(UnityEngine.GameObject go)
	{
		CloseParam param = new CloseParam();
		param.name = "UI/Prefab/ExcitingAct/FestivalComPanel";
		param.funEx=FestivalComPanel.BTN_WEEKLY_RECHARGE_INDEX.ToString();
		
		ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Recharge/RechargePanel",true,string.Empty, 0,param);
	}
	
	void WeeklyNowRank(UnityEngine.GameObject go)
	{
		// Does nothing until the current week's data has arrived.
		if(Resp_Now != null)
		{
			nRankInfo.SetInfo(Resp_Now);
			nClickNowSp.gameObject.SetActive(true);
			nClickNowLabel.gameObject.SetActive(true);
			nClickBefSp.gameObject.SetActive(false);
			nClickBefLabel.gameObject.SetActive(false);
		}
	}
	
	void WeeklyBefRank(UnityEngine.GameObject go)
	{
		if(Resp_Last != null)
		{
			nRankInfo.SetInfo(Resp_Last);
			nClickNowSp.gameObject.SetActive(false);
			nClickNowLabel.gameObject.SetActive(false);
			nClickBefSp.gameObject.SetActive(true);
			nClickBefLabel.gameObject.SetActive(true);
		}
	}
	
	void OnDisable()
	{
		ProtocolManager.instance.RemoveProtocolListent((int)PBMessageType.WEEK_CHARGE_RANK_RESP,        OnGetWeeklyRankInfoResp);
	}
	
    void OnEnable()
	{
		ProtocolManager.instance.AddProtocolListent((int)PBMessageType.WEEK_CHARGE_RANK_RESP,        OnGetWeeklyRankInfoResp);
		
		ManagerTemplate<NewActivityManager>.instance.WeeklyInfoReQ(0);
	}
	
	/// <summary>
	/// Only null-checks the pushed payload. The data shown is read from NewActivityManager in
	/// RespCom.
	/// </summary>
	void OnGetWeeklyRankInfoResp(params object[] args)
	{
		var resp = args[1] as NetProtocol.WeekChargeRankResp;
		if(resp!=null)
		{
			RespCom();
		}
	}
	
	void RespCom()
	{
		Resp_Now = ManagerTemplate<NewActivityManager>.instance.nWeeklyChargeResp_Now;
		Resp_Last = ManagerTemplate<NewActivityManager>.instance.nWeeklChargeResp_Bef;
		// The config is loaded only when both weeks are present. Otherwise cfg keeps its previous
		// value.
		if(Resp_Now != null&&Resp_Last!=null)
		{
			cfg = ManagerTemplate<NewActivityManager>.instance.NewGetRechargeConsumeActConfig(3);
		}
		
        if (cfg!=null)
        {
            SetInfo();
        }
		
		// Each response resets the tabs to the current week, matching the list SetInfo draws.
		nClickNowSp.gameObject.SetActive(true);
		nClickNowLabel.gameObject.SetActive(true);
		nClickBefSp.gameObject.SetActive(false);
		nClickBefLabel.gameObject.SetActive(false);
	}
	
	public void SetInfo()
    {
		// Draws nothing until both weeks exist. cfg can only have been set after that same
		// condition, so it is not null here on a first draw.
		if(Resp_Now != null&&Resp_Last !=null)
		{
			nActDestxt.text = cfg.desc;
			nSubDestxt.text = cfg.actDesc;
	        nActTimetxt.text = "活动时间："+cfg.timeDes;
			
			PicAssetLoader.SetAsset(cfg.panelResourceId);
			// resourceName is '#'-separated. "A#B" shows A as the wing name and B in the
			// congratulation. A value without '#' fills both places with the whole string.
			var _wingNamestr = cfg.resourceName.Split('#');
			nWingNametxt.text = _wingNamestr[0];
			// The winner comes from last week's data as the entry with rank 1. Without one, a
			// placeholder text is shown instead.
			var _firstplayer = GetFirstPlayer(Resp_Last);
			if(_firstplayer != null)
			{
				if(_wingNamestr.Length>1)
					nRewardDestxt.text = "恭喜"+_firstplayer.name+"成为本周擂主\n荣获【"+_wingNamestr[1]+"】奖励";
				else
					nRewardDestxt.text = "恭喜"+_firstplayer.name+"成为本周擂主\n荣获【"+cfg.resourceName+"】奖励";
			}
			else
			{
				nRewardDestxt.text = "虚位以待";
			}
			
			nRankInfo.SetInfo(Resp_Now);
			
			// A rank of 0 means the player is not on the board and shows the grey "not ranked"
			// text.
			if(Resp_Now.myRank.rank == 0)
			{
				nMyRankLabel.text = "[a3bed1]未上榜[-]";
			}
			else
			{
				nMyRankLabel.text = "[fff8ad]" + Resp_Now.myRank.rank + "[-]";
			}
	
			nMyRechargeLabel.text = Resp_Now.myRank.num.ToString();
		}
    }
	
	/// <summary>
	/// Scans entries in order and returns the first with rank 1, or null if there is none.
	/// </summary>
	WeekRankPlayerPower GetFirstPlayer(WeekChargeRankResp _resp)
	{
		foreach(var _rank in _resp.datas)
		{
			if(_rank.rank == 1) return _rank;
		}
		return null;
	}

	WeekChargeRankResp FakeResp()
	{
		var _resp = new WeekChargeRankResp();
		_resp.type = 0;
		var player1 = new WeekRankPlayerPower();
		player1.rank = 1;
		player1.num = 30000;
		player1.id = 1313603;
		player1.career = 100;
		player1.level = 99;
		player1.power = 400000;
		player1.vip = 10;
		player1.card = 1;
		player1.name = "那个道士";
		player1.guild_name = "伊里野的天空";
		var player2 = new WeekRankPlayerPower();
		player2.rank = 2;
		player2.num = 30000;
		player2.id = 1313603;
		player2.career = 100;
		player2.level = 99;
		player2.power = 400000;
		player2.vip = 9;
		player2.card = 0;
		player2.name = "那个Zs";
		player2.guild_name = "伊里野的天空";
		var player3 = new WeekRankPlayerPower();
		player3.rank = 3;
		player3.num = 30000;
		player3.id = 1313603;
		player3.career = 100;
		player3.level = 99;
		player3.power = 400000;
		player3.vip = 9;
		player3.card = 1;
		player3.name = "那个Fs";
		player3.guild_name = "伊里野的天空";
		var player4 = new WeekRankPlayerPower();
		player4.rank = 4;
		player4.num = 7000;
		player4.id = 1313603;
		player4.career = 100;
		player4.level = 99;
		player4.power = 400000;
		player4.vip = 8;
		player4.card = 0;
		player4.name = "那个Fsxxx";
		player4.guild_name = "伊里野的天空";
		var player5 = new WeekRankPlayerPower();
		player5.rank = 5;
		player5.num = 7000;
		player5.id = 1313603;
		player5.career = 100;
		player5.level = 99;
		player5.power = 100;
		player5.vip = 98;
		player5.card = 1;
		player5.name = "那个Fsxxx";
		player5.guild_name = "伊里野的天空";
		_resp.datas = new WeekRankPlayerPower[]{player1,player2,player3,player4,player5};
		_resp.myRank = player5;
		
		return _resp;
	}
}
