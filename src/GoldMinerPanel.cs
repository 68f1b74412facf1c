/*
 * Fills the gold-mine activity panel from its daily-activity config. setInfo writes the level
 * requirement, the double-reward time windows, the remaining gather count and up to five reward
 * slots. The Go button sends the mine-enter request through the PureMVC facade.
 */
using UnityEngine;
using System.Collections.Generic;
using PrireLin.Managers;

public class GoldMinerPanel : UIViewBase {
	PureMVC.Patterns.Facade facade { get { return PureMVC.Patterns.Facade.Instance; } }
	public UIButton btnGo;
	public UILabel needLv;
	public UILabel DoubleActiveTime;
	public UILabel RemianGatherTimes;
	public UILabel TxtActivityDesc;
	public GameObject nTempTrasPos;
	public GameObject nTipPos;
	
	bool _levelEnough;
	bool _reincarnationEnough;

	List<CommonItemSlot> mTrasCommonItemSlotList = new List<CommonItemSlot>();
	
	public void setInfo(int dailyActivityType, int moduleType)
	{
		Config.CfgDailyActivity cfg= EscortManager.instance.getDailyActivityCfgById(dailyActivityType);
		//刷新等级需求
		int levelNeed = PlayerManager.instance.GetFmOpenLv(moduleType);
		_levelEnough=PlayerManager.me.lv>=levelNeed;

		needLv.text=(levelNeed<=PlayerManager.me.lv?ColorConst.colorString05:ColorConst.colorStringA)+levelNeed.ToString()+"级";
		//刷新双倍时间
		if(cfg.time.Count==0){
			DoubleActiveTime.text=ColorConst.colorString05+"全天开放\n";
		}else{
			DoubleActiveTime.text=ColorConst.colorString05+"每日";
			for(int i=0;i<cfg.time.Count;i++)
			{
				// HHMM integers become minutes since midnight: 1930 gives 19*60 + 30 = 1170.
				int openTime=cfg.time[i].openTime/100 * 60 + cfg.time[i].openTime%100;
				int closeTime = cfg.time[i].closeTime/100 * 60 + cfg.time[i].closeTime%100;
				string timeColor = ColorConst.colorString05;
				//当前时间
				int iH; int iM; int iS;
				TimeManager.instance.GetTimeFormat(out iH, out iM, out iS);
				int CurTimeMin = iH * 60 + iM;
				// A window counts as current when open <= now < close and then gets colorStringA;
				// the colour is reset for each window.
				if(openTime <= CurTimeMin && closeTime > CurTimeMin)
				{
					timeColor = ColorConst.colorStringA;
				}
				DoubleActiveTime.text+=timeColor+"  "+TimeTool.GetTimeStr(openTime)+"-"+TimeTool.GetTimeStr(closeTime);
			}
			DoubleActiveTime.text+="为双倍收益,并刷出至尊水晶";
		}
		// Remaining count is max_times - times, taken from the manager's cached times response,
		// which must already be set.
		RemianGatherTimes.text=ColorConst.colorStringA+(DungeonsManager.instance.timesResp.max_times-DungeonsManager.instance.timesResp.times)+"/"
			+DungeonsManager.instance.timesResp.max_times+"  (每天凌晨5点刷新)" ;
		//活动介绍

		TxtActivityDesc.text=cfg.frontDesc;
		//奖励
		int n = 0;
		for (int i=0; i<mTrasCommonItemSlotList.Count; i++ )
		{
			mTrasCommonItemSlotList[i].gameObject.SetActive(false);
		}
		for (int i=0; i<cfg.frontData.Count;i++)
		{     
			// A slot is created only when the pool is short; each new one sits n*110 to the right
			// of nTempTrasPos, so the third (n = 2) is at +220.
			if (mTrasCommonItemSlotList.Count <= n)
			{
				Vector3 rewardpos = nTempTrasPos.transform.localPosition;
				rewardpos.x += n*110;
				CommonItemSlot newSlot = UIManager.instance.createItemSlot(nTempTrasPos, UIManager.ObjectType.OT_ITEM);
				newSlot.gameObject.transform.localPosition = rewardpos;
				mTrasCommonItemSlotList.Add(newSlot);
			}
			// valueStr must be numeric, or long.Parse throws.
			mTrasCommonItemSlotList[n].UpdateSlotWithNum(
				long.Parse(cfg.frontData[i].valueStr), 
				nTipPos.transform.localPosition,
				-1,
				mTrasCommonItemSlotList[n].txtItemName, 
				true);
			mTrasCommonItemSlotList[n].gameObject.SetActive(true);
			// The loop breaks after filling n = 4, so at most five slots are shown; pooled slots
			// beyond those stay hidden.
			if(n >= 4) break;
			n++;
		}
	}
	void Awake () {
		btnGo.GetComponent<UIEventListener>().onClick = OnClickGo;
	}
	
	void OnEnable()
	{
		
	}
	//go去按钮
	private void OnClickGo(GameObject go)
	{
		// The tip is shown when the mine state is missing or not 1, but the enter request is sent
		// in both cases and the active task is cleared.
		if(DungeonsManager.instance.stateResp==null||DungeonsManager.instance.stateResp.state!=1){
		      TipsManager.ShowTip(594);
		}
		SendEnterMsg();
		TaskManager.instance.ActiveTaskID = 0;
	}
	private void SendEnterMsg()
	{
		NetProtocol.GoldenMineEnterReq req = new NetProtocol.GoldenMineEnterReq();
		facade.SendNotification(DungeonsCommand.NAME,req,"ENTER_GOLDEN_MINE");
	}
}
