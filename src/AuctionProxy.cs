using PureMVC.Patterns;
using PrireLin.Managers;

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
        ProtocolManager.instance.SendMessage(41021, body);
    }

    /// <summary>AuctionPutOffShelvesReq, answered on 41023.</summary>
    public void reqPutOffShelve(object body)
    {
        ProtocolManager.instance.SendMessage(41023, body);
    }

    /// <summary>AuctionBuyReq, answered on 41022.</summary>
    public void reqBuyFromAuction(object body)
    {
        ProtocolManager.instance.SendMessage(41022, body);
    }

    /// <summary>AuctionInfoReq (page, type, param1), answered on 41020.</summary>
    public void reqGetInfoAuction(object body)
    {
        ProtocolManager.instance.SendMessage(41020, body);
    }
}
