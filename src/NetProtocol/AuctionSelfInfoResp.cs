/*
 * Reply body with one array, self_sale_info_list, of AuctionItemInfo entries.
 */
namespace NetProtocol
{
    public class AuctionSelfInfoResp
    {
        public AuctionItemInfo[] self_sale_info_list;
    }
}
