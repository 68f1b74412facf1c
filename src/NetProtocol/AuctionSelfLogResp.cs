/*
 * Reply body: an is_read byte flag plus an AuctionLog array.
 */
namespace NetProtocol
{
    public class AuctionSelfLogResp
    {
        public byte is_read;
        public AuctionLog[] auction_self_logs;
    }
}
