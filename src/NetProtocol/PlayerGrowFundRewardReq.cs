/*
 * Carries one short id, the same width as PlayerGrowFundBuyReq.id.
 */
namespace NetProtocol
{
    public class PlayerGrowFundRewardReq
    {
        public short id;
    }
}
