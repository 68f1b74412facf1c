/*
 * Request body naming one auction item by its long id.
 */
namespace NetProtocol
{
    public class AuctionPutOffShelvesReq
    {
        public long auction_item_id;
    }
}
