/*
 * Request body: item id, a short count and an int unit price.
 */
namespace NetProtocol
{
    public class AuctionPutOnShelvesReq
    {
        public long item_id;
        public short item_num;
        public int unit_price;
    }
}
