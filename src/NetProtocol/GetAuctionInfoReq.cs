/*
 * Pages an auction query by type, sub-type, sort settings, request type, color filters and goods
 * name.
 */
namespace NetProtocol
{
    public class GetAuctionInfoReq
    {
        public short type;
        public short sub_type;
        public byte sort_way;
        public byte sort_type;
        public byte request_type;
        public byte[] color;
        public string goods_name;
        public short page;
    }
}
