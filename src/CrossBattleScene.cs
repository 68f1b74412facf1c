/*
 * Cross-server battle HUD, driven by replies stored on CrossServiceBattleManager. _Init resets the
 * sub-panels, fills the honour bars and starts PlayTime, which refreshes the remaining time, kills
 * and assists every frame. UpdateDeathPlane shows a revive countdown through PlayFun, which sends
 * a revive request once the countdown drops below zero. _OnDisable sends the same request if the
 * countdown panel is still up, and both paths clear nReliveCdResp afterwards. UpdateWinPlane shows
 * the win or loss icon, ranking rows and the player's own row. The close button toggles slide
 * tweens.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Config;
using NetProtocol;
using PrireLin.Managers;

public class CrossBattleScene : Panel
{
	public WorldBossRank killRank;
	public List<UISlider>       nSlider;
	public List<UILabel>        nName;
	public List<UILabel>        nPro;
	public UILabel              nDecWin;
	public UILabel              nOnTime;
	public UILabel              nOnKill;
	public UILabel              nHelpKill;
	public UIButton             BtnClose;
	public TweenPosition        tweener;
	public TweenPosition        tweener_roll;
	public UISprite             winOrLoseIcon;
	public GameObject           nWinPlane;

	public UITexture            bg;
	public CrossPaiHang         nTempPaiHang;
	public CrossPaiHang         nMyPaiHang;
	public UILabel              nDecText;
	/// <summary>
	/// Whether the side panel is expanded. It resets to true on each _Init.
	/// </summary>
	private bool isShow = true;
	private List<CrossPaiHang> nPaiHangList = new List<CrossPaiHang>();

	public GameObject nTimePlane;
	public UILabel    nTimeLab;

	public void UpdateDeathPlane()
	{
		nTimePlane.SetActive(true);
		StartCoroutine(PlayFun());
	}
	IEnumerator PlayFun()
	{
		// Waits one frame before first reading the countdown.
		yield return 0;
		while (true)
		{
			if (CrossServiceBattleManager.instance.nReliveCdResp != null)
			{
				// Remaining seconds are the end time minus the server time now, so 105 - 100 shows
				// 5. The loop exits only when the value goes below zero, so 0 is shown for a frame
				// first.
				long cdDp = CrossServiceBattleManager.instance.nReliveCdResp.time - TimeManager.instance.CurServerTimeSec();
				if (cdDp < 0)
				{
					cdDp = 0;
					break;
				}
				nTimeLab.text = cdDp.ToString();
			}
			else
			{
				// Placeholder until the cooldown reply arrives.
				nTimeLab.text = "......";
			}
			yield return 0;
		}
		
		// After the countdown a revive request with relive_type 2 is sent, the panel hides and the
		// stored reply is cleared.
		PlayerReliveReq req = new PlayerReliveReq();
		req.relive_type = 2;
		ProtocolManager.instance.SendMessage(CommandCode.PLAYER_RELIVE_REQ, req);
		nTimePlane.SetActive(false);
		CrossServiceBattleManager.instance.nReliveCdResp = null;
	}
	protected override void _OnDisable()
	{
		// Covers a countdown that is still showing when the panel is disabled. It sends the same
		// revive request and clears the same state as the end of PlayFun.
		if (CrossServiceBattleManager.instance.nReliveCdResp != null && nTimePlane.activeInHierarchy)
		{
			PlayerReliveReq req = new PlayerReliveReq();
			req.relive_type = 2;
			ProtocolManager.instance.SendMessage(CommandCode.PLAYER_RELIVE_REQ, req);
			nTimePlane.SetActive(false);
			CrossServiceBattleManager.instance.nReliveCdResp = null;
		}
	}

	public void QuitCrossBattle()
	{
		QuitBattleScene();
	}
	public void UpdateDatePlane()
	{
		// Without a scene state reply nothing is updated. Without an honour reply only the goal
		// text is set.
		if (CrossServiceBattleManager.instance.nCrossSceneStateResp == null)
		{
			return;
		}
		CrossServiceBattleConfig cfg = ManagerTemplate<CrossServiceBattleManager>.instance.GetCfgByID(CrossServiceBattleManager.instance.nCrossSceneStateResp.type);
		nDecWin.text = ColorConst.colorStringA + "达到" + ColorConst.colorString06 + cfg.topHonourValue.ToString() + "点荣誉值" + ColorConst.colorStringA + "即获胜";
		CrossFightSceneHonorResp honorResp = CrossServiceBattleManager.instance.nCrossSceneHonorResp;
		if (honorResp == null)
		{
			return;
		}
		nName[0].text = "仙境卫";
		nName[1].text = "熔火卫";
		// Each bar is that side's honour over topHonourValue, using float division. For example
		// 300 of 1200 gives 0.25. Index 0 is red and index 1 is blue.
		nSlider[0].value =  (float)honorResp.red_honor / (float)cfg.topHonourValue;
		nSlider[1].value =  (float)honorResp.blue_honor / (float)cfg.topHonourValue;
		nPro[0].text = honorResp.red_honor.ToString() + "/" + cfg.topHonourValue.ToString();
		nPro[1].text = honorResp.blue_honor.ToString() + "/" + cfg.topHonourValue.ToString();
	}

	public void QuitBattleScene()
	{
		CrossFightQuitReq req = new CrossFightQuitReq();
		ProtocolManager.instance.SendMessage(CommandCode.CROSS_FIGHT_QUIT_REQ, req);
		nWinPlane.SetActive(false);
	}
	public void UpdateWinPlane()
	{
		nWinPlane.SetActive(true);
		// The player wins when their kingdom equals the result's winner. A loss paints the
		// background black and uses the "JJ_sb" icon.
		bool iswin = CrossServiceBattleManager.instance.nCrossMyInfoResp.kingdom == CrossServiceBattleManager.instance.nCrossFightResultResp.winner;
		bg.color = iswin == false ? Color.black : Color.white;
		string iconName = iswin == false ? "JJ_sb" : "JJ_sl";
		winOrLoseIcon.spriteName = iconName;
		winOrLoseIcon.MakePixelPerfect();
		nTempPaiHang.gameObject.SetActive(false);
		// The template row is hidden, then clones are gathered into nPaiHangList at a -56 vertical
		// step.
		ManagerTemplate<UIManager>.instance.getCloneList<CrossPaiHang>(nTempPaiHang, nTempPaiHang.gameObject, new Vector3(0, -56, 0), 1, 6, nPaiHangList);
		// Rows beyond the number of result players are hidden.
		for (int i = 0; i < nPaiHangList.Count; ++i)
		{
			if (CrossServiceBattleManager.instance.nCrossFightResultResp.players.Length > i)
			{
				nPaiHangList[i].gameObject.SetActive(true);
				nPaiHangList[i].SetInfo(CrossServiceBattleManager.instance.nCrossFightResultResp.players[i], false);
			}
			else
			{
				nPaiHangList[i].gameObject.SetActive(false);
			}
		}
		// The player's own row is filled only if their id appears in the result list. In that case
		// nDecText is cleared.
		for (int i = 0; i < CrossServiceBattleManager.instance.nCrossFightResultResp.players.Length; ++i)
		{
			if (CrossServiceBattleManager.instance.nCrossFightResultResp.players[i].id == PlayerManager.me.id)
			{
				nDecText.text = string.Empty;
				nMyPaiHang.SetInfo(CrossServiceBattleManager.instance.nCrossFightResultResp.players[i], true);
				break;
			}
		}
	}
	protected override void _FirstInit()
	{
		// The close button listener is registered once, on first init.
		Pool.GetComponent<UIEventListener>(BtnClose.gameObject).onClick = OnClickBtn;
	}
	protected override void _Init()
	{
		isShow = true;
		tweener.enabled = false;
		// Both overlay panels are hidden on every open before the data refresh.
		nWinPlane.SetActive(false);
		nTimePlane.SetActive(false);
		UpdateDatePlane();
		StartCoroutine(PlayTime());
		killRank.CreateCrossBattleKillRankInfo();
	}

	void OnClickBtn(GameObject go)
	{
		// Toggles the panel. When collapsed, the button turns 180 degrees on Y and both tweens
		// play forward. When expanded, they play backward.
		isShow = !isShow;
		Vector3 rotDp = isShow ? Vector3.zero : new Vector3(0, 180, 0);
		BtnClose.transform.localEulerAngles = rotDp;
		tweener.enabled = true;
		tweener.Play(!isShow);
		tweener_roll.Play(!isShow);
	}

	private IEnumerator PlayTime()
	{
		while (true)
		{
			if (CrossServiceBattleManager.instance.nCrossSceneStateResp == null)
			{
				nOnTime.text = "时间：  *****";
			}
			else
			{
				// Seconds left. Above 59 the time is green, so the last minute shows red.
				int timetemp = CrossServiceBattleManager.instance.nCrossSceneStateResp.end_time - (int)TimeManager.instance.CurServerTimeSec();
				string timeDes = ManagerTemplate<DungeonsManager>.instance.GetTimeStr(timetemp, true);
				
				if (timetemp > 59)
				{
					timeDes = "[44fd6c]时间:   " + timeDes;
				}
				else
				{
					timeDes = "[ff4848]时间:   " + timeDes;
				}
				
				nOnTime.text = timeDes;
			}
			// Kill and assist totals are refreshed every frame from the player's info reply.
			CrossFightMyInfoResp cfmir = CrossServiceBattleManager.instance.nCrossMyInfoResp;
			nOnKill.text = "击杀人数: " + cfmir.t_kill.ToString();
			nHelpKill.text = "助攻人头: " + cfmir.t_assist.ToString();
			yield return 0;
		}
	}

}
