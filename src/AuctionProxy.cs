using PureMVC.Patterns;
using PrireLin.Managers;
using NetProtocol;

/// <summary>
/// Sends the auction-house requests; AuctionManager listens to their replies.
/// </summary>
public class AuctionProxy : Proxy
{
    public new static string NAME = "AuctionProxy";

    public AuctionProxy() : base(NAME)
    {
    }

    /// <summary>AuctionPutOnShelvesReq, answered on 41021.</summary>
    public void reqPutOnShelve(object body)
    {
        ProtocolManager.instance.SendMessage(CommandCode.AUCTION_PUT_ON_SHELVES_REQ, body);
    }

    /// <summary>AuctionPutOffShelvesReq, answered on 41023.</summary>
    public void reqPutOffShelve(object body)
    {
        ProtocolManager.instance.SendMessage(CommandCode.AUCTION_PUT_OFF_SHELVES_REQ, body);
    }

    /// <summary>AuctionBuyReq, answered on 41022.</summary>
    public void reqBuyFromAuction(object body)
    {
        ProtocolManager.instance.SendMessage(CommandCode.AUCTION_BUY_REQ, body);
    }

    /// <summary>AuctionInfoReq (page, type, param1), answered on 41020.</summary>
    public void reqGetInfoAuction(object body)
    {
        ProtocolManager.instance.SendMessage(CommandCode.AUCTION_INFO_REQ, body);
    }
}
