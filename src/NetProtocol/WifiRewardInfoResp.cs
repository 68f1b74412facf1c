/*
 * Holds a byte status and a Gnb array named reward, null until set.
 */
namespace NetProtocol
{
    public class WifiRewardInfoResp
    {
        public byte status;
        public Gnb[] reward;
    }
}
