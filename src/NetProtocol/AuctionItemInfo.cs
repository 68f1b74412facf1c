namespace NetProtocol
{
    /// <summary>
    /// One item on sale: show_column1 is the goods id as text.
    /// </summary>
    public class AuctionItemInfo
    {
        public long auction_item_id;
        public GoodsInfoList info;
        public int unit_price;
        public string show_column1;
        public string show_column2;
        public string show_column3;
        public string show_column4;
    }
}
