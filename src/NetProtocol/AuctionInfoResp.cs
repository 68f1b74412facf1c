/*
 * Reply repeating type, page and param1, with max_page and the item array.
 */
namespace NetProtocol
{
    public class AuctionInfoResp
    {
        public short type;
        public short page;
        public short max_page;
        public short param1;
        public AuctionItemInfo[] sale_info_list;
    }
}
