/*
 * Wraps a VipInfo array named list, which is null until set.
 */
namespace NetProtocol
{
    public class PlayerRechargeResp
    {
        public VipInfo[] list;
    }
}
