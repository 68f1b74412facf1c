/*
 * Carries one byte index, matching PlayerLoginRewardReq.index in width.
 */
namespace NetProtocol
{
    public class PlayerLoginRewardResp
    {
        public byte index;
    }
}
