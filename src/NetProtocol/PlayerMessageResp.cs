/*
 * Wraps a PlayerMsg array named msgs, which is null until set.
 */
namespace NetProtocol
{
    public class PlayerMessageResp
    {
        public PlayerMsg[] msgs;
    }
}
