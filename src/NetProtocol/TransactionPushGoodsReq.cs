/*
 * Pushes one TransactionGoods entry into the current transaction.
 */
namespace NetProtocol
{
    public class TransactionPushGoodsReq
    {
        public TransactionGoods goods;
    }
}
