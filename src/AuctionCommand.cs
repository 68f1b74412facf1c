/*
 * PureMVC command that routes auction notifications by Type to the matching AuctionProxy request
 * method, passing the body unchanged. Unknown types do nothing.
 */
using UnityEngine;

using PureMVC.Patterns;
using PureMVC.Interfaces;

public class AuctionCommand : SimpleCommand {

	public static string NAME = "AuctionCommand";

	override public void Execute(INotification notification)
	{
		// The proxy is looked up from the facade by AuctionProxy.NAME on each execution.
		var proxy = Facade.RetrieveProxy (AuctionProxy.NAME) as AuctionProxy;
		
		switch (notification.Type) {
			case "AUCTION_PUT_ON_SHELVE":
				proxy.reqPutOnShelve(notification.Body);
				break;
			case "AUCTION_PUT_OFF_SHELVE":
				proxy.reqPutOffShelve(notification.Body);
				break;
			case "AUCTION_BUY_REQ":
				proxy.reqBuyFromAuction(notification.Body);
				break;
			case "AUCTION_GET_REQ":
				proxy.reqGetInfoAuction(notification.Body);
				break;				
			default:
				break;
		}


	}


}
