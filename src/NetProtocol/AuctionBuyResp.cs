/*
 * Reply body with no fields, so nothing is read from it.
 */
namespace NetProtocol
{
    public class AuctionBuyResp
    {
    }
}
