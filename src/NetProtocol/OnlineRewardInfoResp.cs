/*
 * Holds an int times value and an OnlineRewardInfo array named reward.
 */
namespace NetProtocol
{
    public class OnlineRewardInfoResp
    {
        public int times;
        public OnlineRewardInfo[] reward;
    }
}
