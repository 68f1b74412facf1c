/*
 * Sends the three lucky-draw requests over the socket and handles their responses. Exchange and
 * take-out replies only show a success or failure tip. A successful draw is rebroadcast as the
 * success event on EventManager, while a failed draw shows a tip. Listeners are attached in
 * OnRegister and detached in OnRemove with the same handlers.
 */
using UnityEngine;
using PrireLin.Managers;
using NetProtocol;
using System.Collections.Generic;
using PureMVC.Patterns;
using Config;

public class LuckyProxy : Proxy
{
    public new static string NAME = "LuckyProxy";

	public LuckyProxy() : base (NAME)
    {
    }

    public override void OnRegister()
    {
        //监听抽奖结果返回
        ProtocolManager.AddListener((int)ProtocolEnum.PlayerLuckyResp, OnPlayerLuckyResp);
        //监听材料兑换结果返回
        ProtocolManager.AddListener((int)ProtocolEnum.PlayerLuckyExchangeResp, OnPlayerExchangeResp);
        //监听把物品取出来的结果返回
        ProtocolManager.AddListener((int)ProtocolEnum.PlayerLuckyGetResp, OnPlayerGetResp);
    }

    public override void OnRemove()
    {
        ProtocolManager.RemoveListener((int)ProtocolEnum.PlayerLuckyResp, OnPlayerLuckyResp);
        ProtocolManager.RemoveListener((int)ProtocolEnum.PlayerLuckyExchangeResp, OnPlayerExchangeResp);
        ProtocolManager.RemoveListener((int)ProtocolEnum.PlayerLuckyGetResp, OnPlayerGetResp);
    }

    private void OnPlayerGetResp(params object[] args)
    {
        // Each handler reads its message from index 1 of args. A result of 0 means success, and
        // any other value means failure.
        PlayerLuckyGetResp resp = args[1] as PlayerLuckyGetResp;
        if (resp.result == 0)
        {
            TipsManager.ShowTip("领取物品成功");
        }
        else
            TipsManager.ShowTip("领取物品失败");
    }

    private void OnPlayerExchangeResp(params object[] args)
    {
        PlayerLuckyExchangeResp resp = args[1] as PlayerLuckyExchangeResp;
        if (resp.result == 0)
            TipsManager.ShowTip("兑换成功");
        else
            TipsManager.ShowTip("兑换失败");
    }

	private void OnPlayerLuckyResp(params object[] args)
	{
        PlayerLuckyResp resp = args[1] as PlayerLuckyResp;
        if (resp.result == 0)
        {
            // On success the whole response is handed to listeners of the success event, such as
            // LuckyMediator.
            EventManager.Dispatch(EventManager.instance, LuckyNotes.LUCKY_SUCCESS, resp);
        }
        else
            TipsManager.ShowTip("摇奖失败");
	}

    internal void ReqLucky(int p)
    {
        PlayerLuckyReq req = new PlayerLuckyReq();
        // p is sent unchanged as the draw type. LuckyRewardView later re-sends the type it got
        // back, so a repeat keeps the same draw mode.
        req.type = p;
        SocketManager.instance.SendMessage((int)ProtocolEnum.PlayerLuckyReq, req);
    }

    internal void ReqExchange(int p)
    {
        PlayerLuckyExchangeReq req = new PlayerLuckyExchangeReq();
        req.index = p;
        SocketManager.instance.SendMessage((int)ProtocolEnum.PlayerLuckyExchangeReq, req);
    }

    internal void ReqGetItem(List<LuckyItemTypeNum> luckyItemTypeNumList)
    {
        PlayerLuckyGetReq req = new PlayerLuckyGetReq();
        // The list is copied into an array for the message. LuckyBagItem sends a one-element list.
        req.items = luckyItemTypeNumList.ToArray();
        SocketManager.instance.SendMessage((int)ProtocolEnum.PlayerLuckyGetReq, req);
    }
}
