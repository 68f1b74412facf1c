/*
 * Signals a finished transaction with a body that has no fields.
 */
namespace NetProtocol
{
    public class TransactionFinishResp
    {
    }
}
