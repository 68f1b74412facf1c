/*
 * Sends a new transaction state as a single byte value.
 */
namespace NetProtocol
{
    public class TransactionSetStateReq
    {
        public byte state;
    }
}
