namespace NetProtocol
{
    /// <summary>
    /// One item put into a trade.
    /// </summary>
    public class TransactionGoods
    {
        public long id;
        public long gid;
        public int num;
        public byte position;
        public GoodsInfoList info;
    }
}
