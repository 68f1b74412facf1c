/*
 * Request body of three shorts: type, page and param1.
 */
namespace NetProtocol
{
    public class AuctionInfoReq
    {
        public short type;
        public short page;
        public short param1;
    }
}
