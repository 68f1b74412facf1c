/*
 * Connects the slot-machine network responses to UI notifications. Once registered, it listens for
 * three ONE_ARM_BANDIT response codes, saves successful payloads on LuckyRewardManager and turns
 * some of them into LaoHuJiNotes notifications. Its notification handler then forwards those to
 * whichever LuckyMachineView panel is open. Each response handler reads a result code from args[0]
 * and the payload from args[1], and a nonzero code only shows a tip. OnRegister and OnRemove add
 * and remove the same three listeners.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using NetProtocol;
using PrireLin.Managers;

public class LaoHuJiMediator : Mediator
{
	public LaoHuJiMediator(object data) : base(LaoHuJiMediator.NAME )
	{
		
	}

	public static string NAME = "LaoHuJiMediator";
	/// <summary>
	/// This is looked up through UIManager on every access rather than cached. It is null when that
	/// panel is not open or is not a LuckyMachineView, so every use below checks it first.
	/// </summary>
	public LuckyMachineView _uiLuckyMachineView
	{
		get
		{
			return ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/LuckyReward/LaoHuJi") as LuckyMachineView;
		}
	}

	private DelayRun _delayTimer;

	public override void OnRegister()
	{
		ProtocolManager.AddListener(CommandCode.ONE_ARM_BANDIT_STATE_RESP, OnGetBanditState);
		ProtocolManager.AddListener(CommandCode.ONE_ARM_BANDIT_HISTORY_RESP, OnGetBanditHistory);
		ProtocolManager.AddListener(CommandCode.ONE_ARM_BANDIT_EXCHANGE_INFO_RESP, OnGetBanditExchange);
	}

	/// <summary>
	/// On success the exchange info is handed to LuckyRewardManager, and no notification is sent.
	/// </summary>
	private void OnGetBanditExchange(object[] args)
	{
		if ((int)args[0] == 0)
		{
			OneArmBanditExchangeInfoResp info = args[1] as OneArmBanditExchangeInfoResp;
			ManagerTemplate<LuckyRewardManager>.instance.SetExchangeInfo(info);
		}
		else
		{
			TipsManager.ShowTip((int)args[0]);
		}
	}

	private void OnGetBanditHistory(object[] args)
	{
		if ((int)args[0] == 0)
		{
			OneArmBanditHistoryResp historyInfo = args[1] as OneArmBanditHistoryResp;
			ManagerTemplate<LuckyRewardManager>.instance.bandHistory = historyInfo;
			Facade.Instance.SendNotification(LaoHuJiNotes.SHOW_LAOHUJI_HISTROY, historyInfo);
		}
		else
		{
			TipsManager.ShowTip((int)args[0]);
		}
	}

	/// <summary>
	/// On success the state is stored before the red point is refreshed and the panel is shown. The
	/// notification is sent with no body, so HandleNotification opens the panel with force set to
	/// false.
	/// </summary>
	private void OnGetBanditState(object[] args)
	{
		if ((int)args[0] == 0)
		{
			OneArmBanditStateResp stateInfo = args[1] as OneArmBanditStateResp;
			ManagerTemplate<LuckyRewardManager>.instance.stateResp = stateInfo;
			ManagerTemplate<LuckyRewardManager>.instance.UpdateRedPoint();
			Facade.Instance.SendNotification(LaoHuJiNotes.SHOW_LAOHUJI_PABEL);
		}
		else
		{
			TipsManager.ShowTip((int)args[0]);
		}
	}

	public override IList<string> ListNotificationInterests()
	{
		IList<string> result = new List<string>();
		result.Add(LaoHuJiNotes.SHOW_LAOHUJI_PABEL);
		result.Add(LaoHuJiNotes.SHOW_LAOHUJI_HISTROY);
		result.Add(LaoHuJiNotes.SHOW_LAOHUJI_REWARD);
		result.Add(LaoHuJiNotes.SHOW_LAOHUJI_POINT_SHOP);
		result.Add(LaoHuJiNotes.UPDATE_LAOHUJI_NEXT_SHOW_STATE);
		return result;
	}

	public override void HandleNotification(INotification notification)
	{
		string name = notification.Name;
		switch (name)
		{
			case LaoHuJiNotes.SHOW_LAOHUJI_PABEL:
				var force = false;
				// A missing body means a normal, non-forced show. Any other body must be a boxed
				// bool, or the cast throws.
				if(notification.Body != null)
				{
					force = (bool)notification.Body;
				}
				ShowLaoHuJiPanel(force);
				break;
			case LaoHuJiNotes.SHOW_LAOHUJI_HISTROY:
				break;
			case LaoHuJiNotes.SHOW_LAOHUJI_REWARD:
				if (null != _uiLuckyMachineView)
				{
					_uiLuckyMachineView.ShowRewardView();
				}
				break;
			case LaoHuJiNotes.SHOW_LAOHUJI_POINT_SHOP:
				if (null != _uiLuckyMachineView)
				{
					_uiLuckyMachineView.ShowPointShopView();
				}
				break;
			case LaoHuJiNotes.UPDATE_LAOHUJI_NEXT_SHOW_STATE:
				if (null != _uiLuckyMachineView)
				{
					// The body must be a boxed bool here, because unlike the panel case there is
					// no null fallback.
					_uiLuckyMachineView.UpdateNextShow((bool)notification.Body);
				}
				break;
		}
	}

	public void ShowLaoHuJiPanel(bool force)
	{
		if (null != _uiLuckyMachineView)
		{
			_uiLuckyMachineView.ShowStartView(force);
		}
	}

	public override void OnRemove()
	{
		ProtocolManager.RemoveListener(CommandCode.ONE_ARM_BANDIT_STATE_RESP, OnGetBanditState);
		ProtocolManager.RemoveListener(CommandCode.ONE_ARM_BANDIT_HISTORY_RESP, OnGetBanditHistory);
		ProtocolManager.RemoveListener(CommandCode.ONE_ARM_BANDIT_EXCHANGE_INFO_RESP, OnGetBanditExchange);
	}
}
