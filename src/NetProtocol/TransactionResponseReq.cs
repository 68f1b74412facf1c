/*
 * Answers a transaction request from player_id with a response byte.
 */
namespace NetProtocol
{
    public class TransactionResponseReq
    {
        public long player_id;
        public byte response;
    }
}
