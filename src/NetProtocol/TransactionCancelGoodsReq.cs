/*
 * Cancels goods in a transaction at the postion slot byte.
 */
namespace NetProtocol
{
    public class TransactionCancelGoodsReq
    {
        public byte postion;
    }
}
