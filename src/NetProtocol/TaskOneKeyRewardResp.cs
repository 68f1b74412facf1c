/*
 * Totals the experience and bind coin from a one-key reward.
 */
namespace NetProtocol
{
    public class TaskOneKeyRewardResp
    {
        public int all_exp;
        public int all_bind_coin;
    }
}
