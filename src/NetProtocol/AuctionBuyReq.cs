/*
 * Request body naming one auction item by its long id.
 */
namespace NetProtocol
{
    public class AuctionBuyReq
    {
        public long auction_item_id;
    }
}
