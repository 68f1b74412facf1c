/*
 * Asks to start a transaction with the player player_id.
 */
namespace NetProtocol
{
    public class TransactionRequestReq
    {
        public long player_id;
    }
}
