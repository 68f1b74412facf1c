/*
 * Carries a single byte result with values from 0 to 255.
 */
namespace NetProtocol
{
    public class WifiRewardGetResp
    {
        public byte result;
    }
}
