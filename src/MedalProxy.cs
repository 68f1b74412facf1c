/*
 * Handles the server traffic for medals. The request methods send over SocketManager. The two
 * response handlers are subscribed on registration, and each raises UPDATE_PANEL when status is 0
 * so the mediator redraws the view.
 */
using UnityEngine;
using PureMVC.Patterns;
using PrireLin.Managers;
using NetProtocol;

public class MedalProxy : Proxy
{
	public static string NAME = "MedalProxy";

	public MedalProxy():base(NAME)
	{

	}

	public override void OnRegister()
	{
		ProtocolManager.instance.AddProtocolListent(CommandCode.GOODS_GET_GUILD_MEDAL_RESP, OnGetMedalResp);
		ProtocolManager.instance.AddProtocolListent(CommandCode.GOODS_MEDAL_UPGRADE_RESP, OnUpgradeResp);
	}

	void OnGetMedalResp(params object[] args)
	{
		// The handler's second argument carries the decoded response.
		NetProtocol.GoodsGetGuildMedalResp resp = args[1] as NetProtocol.GoodsGetGuildMedalResp;

		if(resp.status == 0)
		{
            SendNotification (MedalNotes.UPDATE_PANEL);
		}
	}

	void OnUpgradeResp(params object[] args)
	{
        NetProtocol.GoodsMedalUpgradeResp resp = args[1] as NetProtocol.GoodsMedalUpgradeResp;

		if(resp.status == 0)
		{
            SendNotification(MedalNotes.UPDATE_PANEL);
		}
	}

	internal void GetMedalReq ()
	{
        // Asking for a medal needs no payload, so null goes as the body.
        SocketManager.instance.SendMessage(CommandCode.GOODS_GET_GUILD_MEDAL_REQ, null);

	}

	internal void UpgradeMedalReq (long medalID)
	{
        NetProtocol.GoodsMedalUpgradeReq req = new NetProtocol.GoodsMedalUpgradeReq();
		req.medal_id = medalID;
        // Only the medal id is sent; the matching response code is handled by OnUpgradeResp.
        SocketManager.instance.SendMessage(CommandCode.GOODS_MEDAL_UPGRADE_REQ,req);
	}
}
