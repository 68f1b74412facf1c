/*
 * Holds a byte result and a byte level, each capped at 255.
 */
namespace NetProtocol
{
    public class PlayerVipRewardResp
    {
        public byte result;
        public byte level;
    }
}
