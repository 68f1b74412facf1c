/*
 * Reports the transaction state as a single byte value.
 */
namespace NetProtocol
{
    public class TransactionRefreshStateResp
    {
        public byte state;
    }
}
