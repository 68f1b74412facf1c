/*
 * Carries one byte level, so it ranges from 0 to 255.
 */
namespace NetProtocol
{
    public class PlayerVipRewardReq
    {
        public byte level;
    }
}
