/*
 * Clears transaction requests; the message has no fields to fill.
 */
namespace NetProtocol
{
    public class TransactionCleanRequestReq
    {
    }
}
