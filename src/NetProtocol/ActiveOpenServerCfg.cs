/*
 * Pairs an int type with two RewardCfgStatus arrays, rewards and active_reward, each null until
 * assigned.
 */
namespace NetProtocol
{
    public class ActiveOpenServerCfg
    {
        public int type;
        public RewardCfgStatus[] rewards;
        public RewardCfgStatus[] active_reward;
    }
}
