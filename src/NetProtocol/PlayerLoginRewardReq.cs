/*
 * Carries one byte index, so it ranges from 0 to 255.
 */
namespace NetProtocol
{
    public class PlayerLoginRewardReq
    {
        public byte index;
    }
}
