/*
 * Pairs a byte change_cause with a PlayerBuffInfo array that is null until set.
 */
namespace NetProtocol
{
    public class PlayerBuffChangeResp
    {
        public byte change_cause;
        public PlayerBuffInfo[] buff_info;
    }
}
