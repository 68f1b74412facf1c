/*
 * While registered, listens for the server's auction info reply and rebroadcasts it as the
 * GET_AUCTION_INFO_COMP notification, which the mediator passes to the buy page.
 */
using UnityEngine;
using PrireLin.Managers;
using PureMVC.Patterns;
using NetProtocol;
using PureMVC.Interfaces;

public class SellHallProxy : Proxy
{
	public static string NAME = "SellHallProxy";
	
	public SellHallProxy() : base(NAME)
	{
	}
	
	public override void OnRegister()
	{
		ProtocolManager.instance.AddProtocolListent(CommandCode.AUCTION_INFO_RESP, this.OnGetAuctionInfoResp);
	}
	
	public override void OnRemove()
	{
		ProtocolManager.instance.RemoveProtocolListent(CommandCode.AUCTION_INFO_RESP, this.OnGetAuctionInfoResp);
	}

	private void OnGetAuctionInfoResp(params object[] args)
	{
		// The reply is taken from the second callback argument; an object of another type becomes
		// null.
		AuctionInfoResp auctionInfoResp = args[1] as AuctionInfoResp;
		this.SendNotification("GET_AUCTION_INFO_COMP", auctionInfoResp);
	}
}
