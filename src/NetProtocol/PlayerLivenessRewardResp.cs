/*
 * Carries one byte index, the same width as the request's index.
 */
namespace NetProtocol
{
    public class PlayerLivenessRewardResp
    {
        public byte index;
    }
}
