/*
 * Holds two bytes, index and is_double, each capped at 255.
 */
namespace NetProtocol
{
    public class PlayerLivenessRewardReq
    {
        public byte index;
        public byte is_double;
    }
}
