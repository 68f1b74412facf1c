/*
 * Cancels the transaction; no fields are sent with it.
 */
namespace NetProtocol
{
    public class TransactionCancelReq
    {
    }
}
