/*
 * Reports the transaction request result as one byte value.
 */
namespace NetProtocol
{
    public class TransactionRequestResp
    {
        public byte result;
    }
}
