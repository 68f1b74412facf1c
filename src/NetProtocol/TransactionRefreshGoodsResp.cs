/*
 * Returns the current transaction goods as a TransactionGoods array.
 */
namespace NetProtocol
{
    public class TransactionRefreshGoodsResp
    {
        public TransactionGoods[] goods;
    }
}
