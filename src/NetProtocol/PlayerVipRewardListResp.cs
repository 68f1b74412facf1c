/*
 * Holds a byte way and a VipRewardInfo array that is null until set.
 */
namespace NetProtocol
{
    public class PlayerVipRewardListResp
    {
        public byte way;
        public VipRewardInfo[] list;
    }
}
