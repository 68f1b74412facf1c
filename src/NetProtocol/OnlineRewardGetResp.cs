/*
 * Carries a single byte result whose values span 0 to 255.
 */
namespace NetProtocol
{
    public class OnlineRewardGetResp
    {
        public byte result;
    }
}
