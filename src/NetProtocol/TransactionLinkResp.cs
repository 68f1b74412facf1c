/*
 * Carries id2 and name2 for the other side of a transaction link.
 */
namespace NetProtocol
{
    public class TransactionLinkResp
    {
        public long id2;
        public string name2;
    }
}
