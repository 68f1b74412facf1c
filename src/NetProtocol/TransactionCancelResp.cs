/*
 * Answers a transaction cancel and carries no data at all.
 */
namespace NetProtocol
{
    public class TransactionCancelResp
    {
    }
}
