/*
 * Carries a byte array named vip, which is null until set.
 */
namespace NetProtocol
{
    public class SynVipDailyRewardResp
    {
        public byte[] vip;
    }
}
